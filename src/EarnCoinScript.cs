/*
 * Grants a one-time 1000-coin reward for the like button, using the FaceBookLikeButton pref as a
 * once-only flag, and greys the button out whenever that flag is set.
 */
using UnityEngine;

public class EarnCoinScript : MonoBehaviour {

	public GameObject FaceBookButton;
	private UISlicedSprite FaceBookButton_bg;
	private UILabel FaceBookButton_Label;
	
	public UILabel TotalCoinsLabel;
	
	void Awake(){
		
		// Awake caches the button's Background and Label children; OnEnable and FaceBookLikeButton
		// depend on them, so the children must keep those names.
		FaceBookButton_bg = FaceBookButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		FaceBookButton_Label = FaceBookButton.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 void OnEnable() {
		
		if(PlayerPrefs.GetInt("FaceBookLikeButton")==1){
			FaceBookButton_bg.spriteName = "Like_Disable";
			FaceBookButton_Label.text="LIKED";
		}
	}
	
	void FaceBookLikeButton(){
		if(PlayerPrefs.GetInt("FaceBookLikeButton")==0)
		{
			int Coins = PlayerPrefs.GetInt("Coins")+1000;
			FaceBookButton_bg.spriteName = "Like_Disable";
			FaceBookButton_Label.text="LIKED";
			PlayerPrefs.SetInt("Coins",Coins);
			PlayerPrefs.SetInt("FaceBookLikeButton",1);
			// Also sets GetThousandCoins, so the main menu's thousand-coin button is disabled too
			// and the reward cannot be claimed from both places.
			PlayerPrefs.SetInt("GetThousandCoins",1);
			TotalCoinsLabel.text = Coins.ToString();
			Application.OpenURL("https://www.facebook.com/examplestudio");
		}
	}
}
