/*
 * Adds score at 40 points a second while the game is Running, shows the score and collected coins
 * on labels, and sets Road_Platform.carPerPlatform from the score.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public float score;
	public int ArrayLength;
	public int CoinsScores;
	
	Player_Behaviour playerbehavior;
	
	public UILabel CoinLabel;
	public UILabel ScoreLabel;
	Road_Platform road_platform;
	MainScript MainScriptRef;
	GameObject GameManager;
	void Awake()
	{
		GameManager=GameObject.Find("GameManager");
		playerbehavior=gameObject.GetComponent<Player_Behaviour>();
		road_platform=GameManager.GetComponent<Road_Platform>();
		MainScriptRef=GameManager.GetComponent<MainScript>();
	}
	
	void Start()
	{
		score=0.01f;
		
	}

	void Update () {
		if(MainScriptRef.gamestate==GameState.Running)
		{
			// E.g. 30 s of running gives 1200 points.
			score+=Time.deltaTime*40f;
			int Score=(int)score;
			ScoreLabel.text=Score.ToString();
			CoinLabel.text=CoinsScores.ToString();
			ManagerObstacle();
		}	
	}
	
	/// <summary>
	/// A score up to 500 gives one car per group, up to 1000 two, and up to 1500 three; above 1500
	/// no branch runs and the last value set stays.
	/// </summary>
	public void ManagerObstacle()
	{
		if(score<=500)
		{
			road_platform.carPerPlatform=1;
		}else if(score>500 && score<=1000)
		{
			road_platform.carPerPlatform=2;
		}else if(score>1000 && score<=1500)
		{
			road_platform.carPerPlatform=3;
		}
		
	}
	
	public void CoinsIncreament(int points)
	{
		CoinsScores=CoinsScores+points;
	}
}
