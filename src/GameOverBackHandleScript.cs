/*
 * Counts game-over screens shown while the device reports a carrier or local network connection,
 * keeping the tally in the gameoverAd pref. On Escape it reloads CarRacing unless MainMenuHUD is
 * active.
 */
using UnityEngine;

public class GameOverBackHandleScript : MonoBehaviour {
	public GameObject MainMenuHUD;
	// Use this for initialization
	void Start () {
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
		int gameoverAd = PlayerPrefs.GetInt("gameoverAd")+1;
		PlayerPrefs.SetInt("gameoverAd", gameoverAd);
		if(PlayerPrefs.GetInt("gameoverAd")%3==0)
		{
		}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && MainMenuHUD.active == false)
    	{
        	Application.LoadLevel("CarRacing");
    	}
	}
}
