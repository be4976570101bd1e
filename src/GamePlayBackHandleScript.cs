/*
 * Handles the in-play HUD. Escape starts the pause flow through ClickManagerRef while MainMenuHUD
 * is inactive, and each enable shows the saved bullet count and applies the sound pref to the
 * collected AudioSources.
 */
using UnityEngine;

public class GamePlayBackHandleScript : MonoBehaviour {
	
	public ClickManager_Control ClickManagerRef;
	private AudioSource[] audioSources;
	public GameObject MainMenuHUD;
	public UILabel BulletCount;
	public GameObject PauseButton;
	
	void Awake(){
		// Only sources that exist at Awake are collected, so StartSound and StopSound leave later
		// ones untouched.
		audioSources=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
	}
	// Use this for initialization
	void Start () {
		PauseButton.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && MainMenuHUD.active == false)
    	{
        	ClickManagerRef.OnPauseButtonClickInPlay();
    	}
	}
	
	void OnEnable() {
		BulletCount.text = PlayerPrefs.GetInt("BulletCount").ToString();
		if(PlayerPrefs.GetString ("sound").Equals("off")){
			StopSound();
		}else{
			StartSound();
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
