/*
 * Keeps a per-device UUID in PlayerPrefs and talks to a remote high-score service. It posts
 * scores, asks for a leaderboard refresh, and when that answers "done" fetches up to five rows.
 * There are two parallel fetch chains. The GetGlobalUserDataVal chain fills nameLabels, rankLabels
 * and scoreLabels and hides loadingSprite; GameOverScript calls it. The methods ending in 1 do the
 * same for the label arrays ending in 1 and loadingSpriteNew; GetSetHighscoreScript calls those.
 * The UUID field is assigned only in Start, so Start must run before any post or fetch.
 */
using UnityEngine;
using System.Collections;

public class GlobalHighScoreDataScript : MonoBehaviour {
	
	//leaderboard name consist
	public UILabel[] nameLabels;
	//leaderboard rank consist
	public UILabel[] rankLabels;
	//leaderboard score consist
	public UILabel[] scoreLabels;
	
	//leaderboard name consist
	public UILabel[] nameLabels1;
	//leaderboard rank consist
	public UILabel[] rankLabels1;
	//leaderboard score consist
	public UILabel[] scoreLabels1;
	//UUID
	private string UUID;
	//if scoreIsPosted value
	public bool scoreIsPosted=false;
	
	//loading Sprite
	public GameObject loadingSprite;
	
	//loading sprite new
	public GameObject loadingSpriteNew;
	
	//URL to remote file
	string PostScoreUrl = "http://highscores.example/HighScore/nitrocarracing/postScore.php";
	string GetHighscoreUrl = "http://highscores.example/HighScore/nitrocarracing/getnewrecord.php";
	string GetHighscoreUrlInitial = "http://highscores.example/HighScore/nitrocarracing/cronHighscores.php";
	
	void Awake(){}
	void Start () {
		// A missing UUID key reads back as empty, so the first run generates a GUID and saves it;
		// later runs reuse the saved one.
		if(PlayerPrefs.GetString("UUID").Equals(string.Empty))
		{
			UUID = System.Guid.NewGuid().ToString();	
			PlayerPrefs.SetString("UUID",UUID);
		}
		else
		{
			UUID = PlayerPrefs.GetString("UUID");
		}
	}
	
	public void PostGlobalScore(int GOscore){
		StartCoroutine(PostGlobalScoreData(UUID,GOscore));
	}
	
	public IEnumerator PostGlobalScoreData(string uid,int score)
	{
		string _username=PlayerPrefs.GetString("username");
		//create a form object
		WWWForm form = new WWWForm();
		form.AddField("uid",UUID);
		form.AddField("score",score);
		form.AddField("name",_username);
		yield return new WaitForSeconds(0.2f);
		WWW www = new WWW(PostScoreUrl, form);
		yield return www;
		if(www.text == "done") scoreIsPosted = true; else
			print("There was an error posting the high score: " + www.error);
	}
	//get score of mainmenu rank
	public void GetGlobalUserDataVal(){
		// The list is fetched only after the initial request answers exactly "done"; any other
		// answer hides the loading sprite.
		StartCoroutine("GetScoreMainInitial");
	}
	//get score of leaderboard rank
	public void GetScoreMainNew(){
		StartCoroutine("GetScoreMain");
	}
	
	private IEnumerator GetScoreMainInitial(){
		WWWForm form = new WWWForm();
		form.AddField("uid",UUID);
		WWW www = new WWW(GetHighscoreUrlInitial, form);
		yield return www;
		if(www.text=="done"){
			GetScoreMainNew();
		}else{
			loadingSprite.SetActiveRecursively(false);
		}
	}
	
	private IEnumerator GetScoreMain(){
		int nameIndex=0;
		int scoreIndex=0;
		int rankIndex=0;
		int uidIndex=0;
		// Stays -1 when no returned row carries this device's UUID, so no row gets the highlight.
		int currentuserIndex=-1;
		
		WWWForm form = new WWWForm();
		
		// IsVal is shared by both chains and flips on every fetch, so successive requests send val
		// 0, then 1, then 0.
		if(PlayerPrefs.GetInt("IsVal")==0){
			form.AddField("uid",UUID);
			form.AddField("val",0);
			PlayerPrefs.SetInt("IsVal",1);	
		}else{
			form.AddField("uid",UUID);
			form.AddField("val",1);
			PlayerPrefs.SetInt("IsVal",0);
		}
		WWW www = new WWW(GetHighscoreUrl, form);
		yield return www;
		
		// An empty body hides the spinner and leaves the labels as they were; the highlight step
		// then ends because no row matched.
		if(www.text==string.Empty){
			loadingSprite.SetActiveRecursively(false);
		}else{
			
			string response = www.text;
			response = response.Trim();
			
			// Each row is name$score$rank$uid. For example, "Ann$120$1$ab\nBob$90$2$cd" gives
			// names ["Ann","Bob"], scores ["120","90"] and ranks ["1","2"]. Lines with fewer than
			// four fields are skipped, and reading stops after five rows.
			string[] lines = response.Split('\n');
			//will always have 5 lines only
		 	string[] rank=new string[5];
			string[] names=new string[5];
			string[] scores=new string[5];
			string[] uid=new string[5];
			
			string[] result=new string[4];
			//splitting each line into components seperated by $ delimeter
			foreach (string line in lines) 
        	{
				if(nameIndex>=names.Length){
					break;
				}
				result = line.Split('$');
				if(result.Length<4){
					continue;
				}
				names[nameIndex++]=result[0];//name
				scores[scoreIndex++]=result[1];//score
				rank[rankIndex++]=result[2];//rank
				uid[uidIndex++]=result[3];//uid
				
				// Compared with the UUID saved in PlayerPrefs; if several rows match, the last one
				// is highlighted.
				if(result[3]==PlayerPrefs.GetString("UUID")) {
					currentuserIndex=uidIndex-1;
				}
				
			}
			
			while(lines.Length<=0){
				yield return new WaitForSeconds(0.2f);
			}
			
			//disabling loadingSprite 
			loadingSprite.SetActiveRecursively(false);
			
			for(int i=0;i<5;i++){
				// Rows fill from index 0 without gaps, so the first null name marks the end;
				// labels past it keep their old text.
				if (names[i]==null){
					break;
				}
				// Names of 14 or more characters are cut to 14 plus "..". A 16-character name
				// shows its first 14 characters and "..", and an exactly 14-character name also
				// gets "..".
				if(names[i].Length>=14){
					nameLabels[i].text=names[i].Substring(0,14)+"..";
				}else{
					nameLabels[i].text=names[i];	
				}
				scoreLabels[i].text=scores[i];
				rankLabels[i].text="#"+rank[i];
				// Rows appear one at a time, half a second apart.
				yield return new WaitForSeconds(0.5f);
			}			
		}
		//highlight current user data
		if(currentuserIndex<0) yield break;
		// Only the matched row is recoloured; the colours of the other rows are not touched here.
		nameLabels[currentuserIndex].color=Color.yellow;
		scoreLabels[currentuserIndex].color=Color.yellow;
		rankLabels[currentuserIndex].color=Color.yellow;
	
	}
	
	/// <summary>
	/// Same flow as GetGlobalUserDataVal, but it drives loadingSpriteNew and the label arrays
	/// ending in 1.
	/// </summary>
	public void GetGlobalUserDataVal1(){
			StartCoroutine("GetScoreMainInitial1");
	}
	//get score of leaderboard rank
	public void GetScoreMainNew1(){
		StartCoroutine("GetScoreMain1");
	}
	
	private IEnumerator GetScoreMainInitial1(){
			WWWForm form = new WWWForm();
			form.AddField("uid",UUID);
			WWW www = new WWW(GetHighscoreUrlInitial, form);
			yield return www;
			if(www.text=="done"){
				GetScoreMainNew1();
			}else{
				loadingSpriteNew.SetActiveRecursively(false);
			}
	}
	
	private IEnumerator GetScoreMain1(){
		int nameIndex=0;
		int scoreIndex=0;
		int rankIndex=0;
		int uidIndex=0;
		// As in GetScoreMain, -1 means no row carried this device's UUID.
		int currentuserIndex=-1;
		
		WWWForm form = new WWWForm();
		
		if(PlayerPrefs.GetInt("IsVal")==0){
			form.AddField("uid",UUID);
			form.AddField("val",0);
			PlayerPrefs.SetInt("IsVal",1);	
		}else{
			form.AddField("uid",UUID);
			form.AddField("val",1);
			PlayerPrefs.SetInt("IsVal",0);
		}
		WWW www = new WWW(GetHighscoreUrl, form);
		yield return www;
		
		if(www.text==string.Empty){
			loadingSpriteNew.SetActiveRecursively(false);
		}else{
			
			string response = www.text;
			response = response.Trim();
			
			string[] lines = response.Split('\n');
			//will always have 5 lines only
		 	string[] rank=new string[5];
			string[] names=new string[5];
			string[] scores=new string[5];
			string[] uid=new string[5];
			
			string[] result=new string[4];
			//splitting each line into components seperated by $ delimeter
			foreach (string line in lines) 
        	{
				if(nameIndex>=names.Length){
					break;
				}
				result = line.Split('$');
				if(result.Length<4){
					continue;
				}
				names[nameIndex++]=result[0];//name
				scores[scoreIndex++]=result[1];//score
				rank[rankIndex++]=result[2];//rank
				uid[uidIndex++]=result[3];//uid
				
				if(result[3]==PlayerPrefs.GetString("UUID")) {
					currentuserIndex=uidIndex-1;
				}
				
			}
			
			while(lines.Length<=0){
				yield return new WaitForSeconds(0.2f);
			}
			
			//disabling loadingSprite 
			loadingSpriteNew.SetActiveRecursively(false);
			
			for(int i=0;i<5;i++){
				if (names[i]==null){
					break;
				}
				if(names[i].Length>=14){
					nameLabels1[i].text=names[i].Substring(0,14)+"..";
				}else{
					nameLabels1[i].text=names[i];	
				}
				scoreLabels1[i].text=scores[i];
				rankLabels1[i].text="#"+rank[i];
				// Parsing is identical to GetScoreMain, except that rows appear 0.1 seconds apart.
				yield return new WaitForSeconds(0.1f);
			}			
		}
		//highlight current user data
		if(currentuserIndex<0) yield break;
		nameLabels1[currentuserIndex].color=Color.yellow;
		scoreLabels1[currentuserIndex].color=Color.yellow;
		rankLabels1[currentuserIndex].color=Color.yellow;
	}
	
}
