/*
 * Drives the pause screen. It toggles the sound pref and the button sprite together, mutes or
 * unmutes the AudioSources found at Awake, and on Escape restores normal time before reloading
 * CarRacing.
 */
using UnityEngine;

public class GamepauseBackHanldeScript : MonoBehaviour {
 
	public GameObject MainMenuHUD;
	public GameObject soundBtn;
	
	private AudioSource[] audioSources;
	private UISlicedSprite Soundbg;
	private UISlicedSprite vibrateBg;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		if(PlayerPrefs.GetString ("sound").Equals("off")){
			// Soundbg is set in Awake, which Unity runs before OnEnable, so it is ready here.
			Soundbg.spriteName = "Pause_Mute";
		}else{
			Soundbg.spriteName="Pause_Sound";
		}
	}
	
	void Awake(){
		audioSources=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		Soundbg = soundBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && MainMenuHUD.active == false)
    	{
			// Time.timeScale carries across scene loads, so it is set back to 1 before leaving.
			Time.timeScale =1.0f;
        	Application.LoadLevel("CarRacing");
    	}
		
	}
	void SoundButton(){
		// Any value other than "off", including an unset pref, counts as on, so the first press
		// turns sound off.
		if(PlayerPrefs.GetString("sound").Equals ("off")){
			PlayerPrefs.SetString("sound", "on");
			Soundbg.spriteName = "Pause_Sound";
			StartSound();
		}else{
			PlayerPrefs.SetString("sound", "off");
			Soundbg.spriteName="Pause_Mute";
			StopSound();
		}		
	}
	
	void StartSound(){
			foreach (AudioSource obj in audioSources){
				obj.mute = false;
		}
	}
	
	void StopSound(){
			foreach (AudioSource obj in audioSources){
				obj.mute = true;
		}
	}
}
