/*
 * Runs the game's screen flow by switching panels on and off and reloading the "CarRacing" scene
 * for home, restart and game-over exits. Start may skip the menu and go straight to the countdown
 * when a restart was requested before the reload. Play is frozen and resumed through
 * MainScriptRef.gamestate together with Time.timeScale. Game over logs a distance bucket on
 * mNerdFlurry, then shows the results after a delay. Power-up pickups drain a magnet or shield
 * slider in a coroutine, and a generation counter stops an older countdown when a new one starts
 * on the same bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ClickManager_Control : MonoBehaviour {

	//List of screens
	public GameObject MainMenuPanel,PlayPanel,GameOverPannel,GamePausePannel;
	public GameObject GaragePanel,HighScoreFacebookPanel,SettingPanel;
	public GameObject ShopMenu;
	public GameObject MainBg;
	public GameObject TweenGameObjectOnPauseHUD;
	public GameObject MagnetProgressbar, ShieldProgressbar;
	public GameObject LeaderBoardHUD;

	public MainScript MainScriptRef;
	ShopPanel_Script shopscript_panel;

	public UILabel GameOverCoinLabel,GameOverDistanceLabel;
	public VirtualStore VirtualStoreRef;

	public GameObject CountDownWindow;
	Animation CamAnim;





	public NerdFlurry mNerdFlurry;
	private string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";



	 void Start() 
	 {
		mNerdFlurry = new NerdFlurry();
		mNerdFlurry.StartSession (FLURRY_API_KEY);


		mNerdFlurry.LogEvent("Drift City Event", true);



		CamAnim = GameObject.Find("MainCamera").GetComponent<Animation>();
		// RestartButtonOnClick sets this flag just before reloading the scene, so the reloaded
		// scene goes straight to the countdown. Clearing it means a later plain reload shows the
		// main menu again.
		if( PlayerPrefs.GetInt("RestartGame") == 1 )
		{	
			CallStartingCountDownWindow ();
			PlayerPrefs.SetInt("RestartGame",0);

		}
		shopscript_panel = ShopMenu.GetComponent<ShopPanel_Script>();
	}
	void Update()
	{

	}


	/// <summary>
	/// Runs on every pause-state change Unity reports, whichever way pauseStatus goes, as long as
	/// the play panel is showing.
	/// </summary>
	void OnApplicationPause( bool pauseStatus)
	{

		if(PlayPanel.active)
		{
			OnPauseButtonClickInPlay();
		}

	
	}

	void CallStartingCountDownWindow()
	{
		CamAnim.Play("CamStartAnim");
		// Turns the Animation component off once the clip's length has passed, so the clip no
		// longer drives the camera.
		StartCoroutine( StopCamAnim ( CamAnim["CamStartAnim"].length ) );

		MainMenuPanel.SetActiveRecursively(false);
		PlayPanel.SetActiveRecursively(true);
		MainBg.SetActiveRecursively(false);
		MagnetProgressbar.SetActiveRecursively(false);
		ShieldProgressbar.SetActiveRecursively(false);

		// Activating the window runs CountDownScript.OnEnable, which starts the 1-2-3-Go sequence
		// that ends by calling OnButtonPlayOn.
		CountDownWindow.SetActiveRecursively(true);
	}

	IEnumerator StopCamAnim( float Delay)
	{
		yield return new WaitForSeconds(Delay);
		CamAnim.enabled = false;
	}
	
	public void OnButtonPlayOn()
	{

		MainScriptRef.gamestate = GameState.Running;
	}
	void OnButtonSettingOn()
	{
		MainMenuPanel.SetActiveRecursively(false);
		SettingPanel.SetActiveRecursively(true);
	}
	void OnSettingReturnMainMenuHome()
	{
		Application.LoadLevel("CarRacing");
	}








	/////////////PLAY PANEL/////////////
	
	public void OnPauseButtonClickInPlay()
	{

		MainScriptRef.gamestate = GameState.None;

		// With timeScale at 0, WaitForSeconds stalls, so the progress bars and the delayed
		// game-over screen freeze too.
		Time.timeScale = 0f;
		GamePausePannel.SetActiveRecursively(true);
		TweenPosition.Begin(TweenGameObjectOnPauseHUD,0.5f,new Vector3(32f,310f,0f));
	}


	void OnPauseReturnToGamePlay()
	{
		MainScriptRef.gamestate = GameState.Running;

		// Time must be restored before the Invoke, because Invoke uses scaled time and would never
		// fire at a timeScale of 0.
		Time.timeScale = 1f;
		TweenPosition.Begin(TweenGameObjectOnPauseHUD,0.5f,new Vector3(-139f,310f,0f));
		Invoke("WaitFor",1f);
	}

	void shareThisapp()
	{
	}
	
	void WaitFor()
	{
		GamePausePannel.SetActiveRecursively(false);
	}


	void OnHomeButtonClickInPause()
	{
		// Time.timeScale is global and carries over into the reloaded scene, so it is reset first.
		Time.timeScale = 1f;
		Application.LoadLevel("CarRacing");
	}

	void RestartButtonOnClick()
	{
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("RestartGame",1);
		Application.LoadLevel("CarRacing");
	}

	void MoreAppButton()
	{
		Application.OpenURL("http://moreapps.example/webmoreapp/games/latestGames.php");
	}
	
	
	/////////////MAINMENU PANEL/////////////
	void OnMainMenuToGarage()
	{
		MainMenuPanel.SetActiveRecursively(false);
		GaragePanel.SetActiveRecursively(true);
	}
	
	void OnMainMenuToShop()
	{
      MainMenuPanel.SetActiveRecursively(false);
	  ShopMenu.SetActiveRecursively(true);
      shopscript_panel.OnClickShopMenuBoostActive();


	}

	void OnMAinMenuToHighFacebookAchivements()
	{
		MainMenuPanel.SetActiveRecursively(false);
		HighScoreFacebookPanel.SetActiveRecursively(true);
	}


	/////////////ACHEVEMENTS FACEBOOK/////////////
	void OnAchivementsfacebookToMainMenu()
	{
		HighScoreFacebookPanel.SetActiveRecursively(false);
		MainMenuPanel.SetActiveRecursively(true);
	}
	
	/////////////GAMEOVER PANEL/////////////
	void OnGameOverReturnToHome()
	{
		Application.LoadLevel("CarRacing");
	}




	public void LeaderBoardButtonOnClick()
	{
		LeaderBoardHUD.SetActiveRecursively(true);
		MainMenuPanel.SetActiveRecursively(false);
	}







	public void CallGameOverHUD( int coins, int distance )
	{
		NGUIDebug.Log("sncndh");

		// Buckets include their upper bound, so 1000 logs the first event and 1001 the second. A
		// distance of 0 or less logs nothing.
		if( distance > 0 && distance <= 1000)
		{
			mNerdFlurry.LogEvent("User has Scored between 0 and 1000", false);
		}
		else if( distance > 1000 && distance <= 5000)
		{
			mNerdFlurry.LogEvent("User has Scored between 1000 and 5000", false);
		}
		else if( distance > 5000 && distance <= 10000)
		{
			mNerdFlurry.LogEvent("User has Scored between 5000 and 10000", false);
		}
		else if( distance > 10000 && distance <= 50000)
		{
			mNerdFlurry.LogEvent("User has Scored between 10000 and 50000", false);
		}
		else if( distance > 50000 && distance <= 100000)
		{
			mNerdFlurry.LogEvent("User has Scored between 50000 and 100000", false);
		}
		else if( distance > 100000)
		{
			mNerdFlurry.LogEvent("User has Scored above 100000", false);
		}


		StartCoroutine(DeathAfterSomeTime(coins, distance ));
	}

	IEnumerator DeathAfterSomeTime( int coins, int distance )
	{
		yield return new WaitForSeconds(1.5f);
		GameOverPannel.SetActiveRecursively(true);
		GameOverCoinLabel.text = coins.ToString();
		GameOverDistanceLabel.text = distance.ToString();
		MainBg.SetActiveRecursively(true);
		PlayPanel.SetActiveRecursively(false);
	}





	public void CallMagnetProgressbar()
	{
		MagnetProgressbar.SetActiveRecursively(true);

		// The value from checkLevel is used by StartTime as the bar's duration in seconds.
		float f = VirtualStoreRef.checkLevel( PlayerPrefs.GetInt("MagnetLevel") );
		StartCoroutine( StartTime( f, MagnetProgressbar ) );

	}

	public void CallShieldPrgressbar()
	{
		ShieldProgressbar.SetActiveRecursively(true);
		
		float f = VirtualStoreRef.checkLevel( PlayerPrefs.GetInt("ShieldLevel") );
		StartCoroutine( StartTime( f, ShieldProgressbar ) );
		
	}

	// A countdown for each bar; a pickup during one starts the next, and the earlier one stops.
	int[] countdowns = new int[2];

	IEnumerator StartTime( float time ,GameObject ProgressBar)
	{
		// Any bar other than the magnet bar uses slot 1.
		int bar = ( ProgressBar == MagnetProgressbar ) ? 0 : 1;
		int countdown = ++countdowns[bar];
		ProgressBar.GetComponent<UISlider>().sliderValue = 1f;
		int i = 0;
		// For time = 5, t = 0.02 and the loop runs 50 steps of 0.1 s, draining the slider from 1
		// to 0. For time = 2.55 it stops after 25 steps at about 0.02. If 10*time truncates to 0,
		// the bar hides at once.
		float t = 1f/(10f*time);
		while (i!= (int)(10f*time))
		{	
			ProgressBar.GetComponent<UISlider>().sliderValue -= t;
			yield return new WaitForSeconds(0.1f);
			// A newer pickup has bumped the counter. The stale coroutine exits here without hiding
			// the bar or changing the slider, leaving the bar to the newer run.
			if( countdown != countdowns[bar] )
			{
				yield break;
			}
			
			
			i++;
			
		}
		ProgressBar.SetActiveRecursively(false);

	}
	
}
