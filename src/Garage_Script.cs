/*
 * Garage handler for the BikeRacing scene. Escape (while MainMenuHUD is inactive) and the home
 * action reload BikeRacing, and the first enable shows the swipe tutorial once, recording this in
 * GarageSwipeTutorial.
 */
using UnityEngine;

public class Garage_Script : MonoBehaviour{
	public GameObject MainMenuHUD;
	public GameObject GarageSwipeTutorialHUD;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && MainMenuHUD.active == false)
    	{
			Application.LoadLevel("BikeRacing");
    	}
	
	}
	
	void OnGarageMenuToHomeMenu(){
		Application.LoadLevel("BikeRacing");
	}
	
	void OnEnable(){
		if(PlayerPrefs.GetInt("GarageSwipeTutorial")==0){
			GarageSwipeTutorialHUD.SetActiveRecursively(true);
			PlayerPrefs.SetInt("GarageSwipeTutorial", 1);
		}
	}
}
