/*
 * Runs the main menu. It sets first-launch defaults, handles the one-time thousand-coin button,
 * applies the saved sound setting to every AudioSource found at Awake, and closes the analytics
 * session before quitting on Escape.
 */
using UnityEngine;

public class MainMenuBackHandleScript : MonoBehaviour {
	
	public GameObject GetThousandButton;
	public GameObject RateThisAppHUD;
	private UISlicedSprite ThousandButton_bg;
	private UISprite FbBlueColor;
	private AudioSource[] audioSources;
	public ClickManager_Control clickManager;
	
	// Use this for initialization
	void Start () {
		// FirstTime is 0 only until this block has run once, so the starting 10 bullets and 1000
		// coins are given a single time; after that, Start leaves the balances alone.
		if(PlayerPrefs.GetInt("FirstTime")==0)
		{
			PlayerPrefs.SetInt("BulletCount",10);
			PlayerPrefs.SetInt("Coins",1000);
			PlayerPrefs.SetInt("RateAppDialog",1);
			PlayerPrefs.SetInt("FirstTime",1);
		}
	
	}
	
	void Awake(){
		audioSources=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		ThousandButton_bg = GetThousandButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		FbBlueColor = GetThousandButton.transform.FindChild("FbBlueColor").gameObject.GetComponent<UISprite>();
	}
	
	void OnEnable() {
		if(PlayerPrefs.GetInt("GetThousandCoins")==1)
		{
			// Awake finds ThousandButton_bg and FbBlueColor under GetThousandButton.
			ThousandButton_bg.spriteName = "thousand_deactive_btn";
			FbBlueColor.spriteName = "fb_gray_icon";
		}
		// Any value other than "off", including an unset pref, unmutes the sources.
		if(PlayerPrefs.GetString ("sound").Equals("off")){
			StopSound();
		}else{
			StartSound();
		}
	}
	
	void GetThousandButtonOnClick()
	{
		
		// Sets both GetThousandCoins and FaceBookLikeButton, so claiming here also disables the
		// like reward in EarnCoinScript, and claiming there disables this button.
		if(PlayerPrefs.GetInt("GetThousandCoins")==0)
		{
			int Coins = PlayerPrefs.GetInt("Coins") + 1000;
			PlayerPrefs.SetInt("Coins", Coins);
			ThousandButton_bg.spriteName = "thousand_deactive_btn";
			FbBlueColor.spriteName = "fb_gray_icon";
			PlayerPrefs.SetInt("GetThousandCoins",1);
			PlayerPrefs.SetInt("FaceBookLikeButton",1);
			Application.OpenURL("https://www.facebook.com/examplestudio");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			// The timed event and the session are ended before Application.Quit so they are closed
			// out rather than left open.
			clickManager.mNerdFlurry.EndTimedEvent ("Drift City Event");
    			clickManager.mNerdFlurry.EndSession();
    			Application.Quit();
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
