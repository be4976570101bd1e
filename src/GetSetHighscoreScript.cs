/*
 * Runs the leaderboard screen. On enable it shows one of three things: the name entry if no name
 * has been saved, the leaderboard if one has (fetched through GlobalHighScoreDataScript's second
 * chain), or a connection-failure panel when offline. Submitting a name stores it, posts the
 * current score if it beats the saved best, and fetches the board two seconds later.
 */
using UnityEngine;
using System.Collections;

public class GetSetHighscoreScript : MonoBehaviour {
	//GlobalHighScoreDataScript of globlal highscore script
	public GlobalHighScoreDataScript globalHighScoreDataScript;
	
	//HUDS
	//Enter your name Hud
	public GameObject EnterYourNameHUD;
	//Global Leader Board Hud
	public GameObject GlobalLeaderBoardHUD;	
	//player name label
	public UILabel playerName;
	//ScoreManager
	public ScoreManager scoreHandler;
	
	//to animate
	//loadingSprite 
	public GameObject loadingSpriteNew;
	// connection failure
	public GameObject connectionFailure;
	
	public ClickManager_Control clickManager;
	
	
	void Start () {
	}
	
	void OnEnable(){
			// Only LAN or carrier reachability counts as online; NotReachable goes to the failure
			// branch.
			if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ){
				// The "name" key reads 0 until a name is submitted, because GetInt returns 0 for a
				// missing key.
				if(PlayerPrefs.GetInt("name")==0){
					loadingSpriteNew.SetActiveRecursively(false);
					EnterYourNameHUD.SetActiveRecursively(true);
					GlobalLeaderBoardHUD.SetActiveRecursively(false);
				}else{
					loadingSpriteNew.SetActiveRecursively(true);
					EnterYourNameHUD.SetActiveRecursively(false);
					GlobalLeaderBoardHUD.SetActiveRecursively(true);
					globalHighScoreDataScript.GetGlobalUserDataVal1();
					
				}
				
			}else{
					loadingSpriteNew.SetActiveRecursively(false);
					EnterYourNameHUD.SetActiveRecursively(false);
					GlobalLeaderBoardHUD.SetActiveRecursively(false);
					connectionFailure.SetActiveRecursively(true);
				}
	}
	
	void Update () {
		 // Unlike the shop and game-over screens, Escape here reloads CarRacing with no check on
		 // another HUD.
		 if (Input.GetKeyDown("escape")) {
            Application.LoadLevel("CarRacing");
         }
	}
	
	void HomeBtnClick(){
		Application.LoadLevel("CarRacing");
	}
	
	IEnumerator GetAllData(){
		yield return new WaitForSeconds(2);
		globalHighScoreDataScript.GetGlobalUserDataVal1();	
	}	

	
	void SubButtonClicked(){
		
		clickManager.mNerdFlurry.LogEvent("Submit button clicked from Leader board",false);
		//Check if user has entered any username
		if(playerName.text=="Player Name" || playerName.text.Length<1){
			
		}else{
			PlayerPrefs.SetInt("name",1);
			PlayerPrefs.SetString("username",playerName.text);
			loadingSpriteNew.SetActiveRecursively(true);
			EnterYourNameHUD.SetActiveRecursively(false);
			GlobalLeaderBoardHUD.SetActiveRecursively(true);
			// The float score is truncated. With a stored best of 300 and a score of 450.7, the
			// cast gives 450, which is saved and posted.
			int gameOverScore=(int)scoreHandler.score;
			if(PlayerPrefs.GetInt("HighScoreNew")<gameOverScore){
				//current score is greater than our HighScore then send data to globalData script and set highscore to current value
				PlayerPrefs.SetInt("HighScoreNew",gameOverScore);
				globalHighScoreDataScript.PostGlobalScore(gameOverScore);
			}
			// Started after PostGlobalScore; GetAllData then waits 2 seconds before fetching the
			// board.
			StartCoroutine("GetAllData");
		}
	}
	
	public void TestBtnClick(){
	}
	
}
