/*
 * Settings screen that stores the sound and vibration choices as "on" or "off" prefs and mirrors
 * each in a button sprite and label. Start finds the child widgets, applies the saved state, and
 * for sound mutes or unmutes every AudioSource present at that moment. SoundButton and
 * VibrateButton then flip that state, writing the pref and the widgets together.
 */
using UnityEngine;

public class SettingHUD : MonoBehaviour {
	public GameObject soundBtn;
	public GameObject privacyBtn;
	public GameObject vibrateBtn;
	public GameObject MainMenuHUD;
	
	private UILabel Soundlabel;
	private UILabel vibrateLabel;
	
	public AudiomanagerScript AudiomanagerScriptRef;
	
	private AudioSource[] audioSources;
	private UISlicedSprite Soundbg;
	private UISlicedSprite vibrateBg;
	
	
	// Use this for initialization
	void Start () {
		// Only AudioSources that exist when Start runs are collected.
		audioSources=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		Soundbg = soundBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		vibrateBg = vibrateBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		vibrateLabel = vibrateBtn.transform.FindChild("Vibrate_Label").gameObject.GetComponent<UILabel>();
		Soundlabel = soundBtn.transform.FindChild("Sound_Label").gameObject.GetComponent<UILabel>();
		
		// An unset pref is not "off", so both settings default to on.
		if(PlayerPrefs.GetString ("vibrate").Equals("off")){
			vibrateBg.spriteName = "vibration_off";
			vibrateLabel.text="Vibration Off";
		}else{
			vibrateBg.spriteName="vibration_on";
			vibrateLabel.text = "Vibration On";
		}
		
		if(PlayerPrefs.GetString ("sound").Equals("off")){
			Soundbg.spriteName = "setting_mute";
			Soundlabel.text="Sound Off";
			StopSound();
		}else{
			Soundbg.spriteName="setting_sound";
			Soundlabel.text = "Sound On";
			StartSound();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Back reloads CarRacing, but not while MainMenuHUD is active.
		if(Input.GetKeyDown(KeyCode.Escape) && MainMenuHUD.active == false)
    	{
        	Application.LoadLevel("CarRacing");
    	}
	}
	
	void SoundButton(){
		// The current state is read from the sprite name, not the pref, so the sprite must stay in
		// step with the pref; Start and every branch here set both together.
		if(Soundbg.spriteName.Equals("setting_sound")){
			PlayerPrefs.SetString("sound", "off");
			Soundbg.spriteName = "setting_mute";
			Soundlabel.text="Sound Off";
			StopSound();
		}else{
			PlayerPrefs.SetString("sound", "on");
			Soundbg.spriteName="setting_sound";
			Soundlabel.text = "Sound On";
			StartSound();
		}		
	}
	
	/// <summary>
	/// Only the pref and the button change here; nothing vibrates in this method.
	/// </summary>
	public void VibrateButton(){
		if(vibrateBg.spriteName.Equals("vibration_on")){
			PlayerPrefs.SetString("vibrate", "off");
			vibrateBg.spriteName = "vibration_off";
			vibrateLabel.text="Vibration Off";
			
		}else{
			PlayerPrefs.SetString("vibrate", "on");
			vibrateBg.spriteName="vibration_on";
			vibrateLabel.text = "Vibration On";
		}
	}
	
	void StartSound(){
			// StartSound and StopSound touch only the sources collected in Start.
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
