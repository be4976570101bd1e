using UnityEngine;
using System.Collections;

/// <summary>
/// Shown when a race ends. It asks for a name once, then stores and posts a new personal best and
/// loads the leaderboard.
/// </summary>
public class GameOverScript : MonoBehaviour {
	
	public ClickManager_Control clickManager;
	public GlobalHighScoreDataScript globalHighScoreDataScript;
	public ScoreManager scoreHandler;
	
	//you new record label
	public GameObject newRecordLabel;
	//your name label
	public UILabel yourname;
	//is name submited or not
	public bool isNameSubmitted;
	
	//name enterd hud
	public GameObject EnterYourNameHUD;
	//global leaderboard hud
	public GameObject GlobalLeaderBoardHUD;	
	//loading bars
	public GameObject loadingSprite;
	//connection failure
	public GameObject connectionFailure;
	//MainMenuHUD
	public GameObject MainMenuHUD;
	
	void Awake(){
		
	}
	
	void OnEnable(){
		// Only LAN/Wi-Fi or carrier data count as online. Otherwise only the connection-failure
		// panel is shown.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ){
			// Counts game-over screens shown while online. The count is kept in PlayerPrefs across
			// sessions.
			int gameOverTimeKey=PlayerPrefs.GetInt("gameoverAd")+1;
			PlayerPrefs.SetInt("gameoverAd",gameOverTimeKey);
			if(PlayerPrefs.GetInt("gameoverAd")%3==0){
			}
			
			// The "name" key reads 0 until a name has been submitted, because a missing key
			// returns 0.
			if(PlayerPrefs.GetInt("name")==0){
				GlobalLeaderBoardHUD.SetActiveRecursively(false);
				EnterYourNameHUD.SetActiveRecursively(true);
				newRecordLabel.SetActiveRecursively(false);
				loadingSprite.SetActiveRecursively(false);
			}else{
				//name entered show LeaderBoard
				loadingSprite.SetActiveRecursively(true);
				GlobalLeaderBoardHUD.SetActiveRecursively(true);
				EnterYourNameHUD.SetActiveRecursively(false);
				newRecordLabel.SetActiveRecursively(false);
				int gameOverScore=(int)scoreHandler.score;
				// The local best is saved before the post completes, so only a later score above
				// it is posted again.
				if(PlayerPrefs.GetInt("HighScoreNew")<gameOverScore){
					//if current score is greater than HighScore then send data to globalData script and set highscore to current value
					newRecordLabel.SetActiveRecursively(true);
					PlayerPrefs.SetInt("HighScoreNew",gameOverScore);
					globalHighScoreDataScript.PostGlobalScore(gameOverScore);
				}
				// Started by name, so the string must match the coroutine's method name.
				// GetAllData waits 2 s after the post is started.
				StartCoroutine("GetAllData");
			}
		}else{
			newRecordLabel.SetActiveRecursively(false);
			loadingSprite.SetActiveRecursively(false);	
			GlobalLeaderBoardHUD.SetActiveRecursively(false);
			EnterYourNameHUD.SetActiveRecursively(false);
			connectionFailure.SetActiveRecursively(true);
		}
	}
	
	IEnumerator GetAllData(){
		yield return new WaitForSeconds(2);
		globalHighScoreDataScript.GetGlobalUserDataVal();	
	}	
	
	void OnSubmitButton(){
		
		clickManager.mNerdFlurry.LogEvent("Submit button clicked from GameOver",false);
		//Check if user has entered any username
		if(yourname.text=="Player Name" || yourname.text.Length<1){
			
		}else{
			
			// Once this flag is stored, OnEnable skips the name panel on later game overs.
			PlayerPrefs.SetInt("name",1);
			PlayerPrefs.SetString("username",yourname.text);
			loadingSprite.SetActiveRecursively(true);
			EnterYourNameHUD.SetActiveRecursively(false);
			GlobalLeaderBoardHUD.SetActiveRecursively(true);
			newRecordLabel.SetActiveRecursively(false);
			// The cast drops any fraction. For example, 1234.9 becomes 1234.
			int gameOverScore=(int)scoreHandler.score;
			if(PlayerPrefs.GetInt("HighScoreNew")<gameOverScore){
				//current score is greater than HighScore then send data to globalData script and set highscore to current value
				newRecordLabel.SetActiveRecursively(true);
				PlayerPrefs.SetInt("HighScoreNew",gameOverScore);
				globalHighScoreDataScript.PostGlobalScore(gameOverScore);
			}
			StartCoroutine("GetAllData");
		}
		
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape reloads the scene only while the main menu HUD is inactive.
			if(!MainMenuHUD.active){
				Application.LoadLevel("CarRacing");
			}
		}
	}
	
}
