/*
 * Garage screen for choosing and buying vehicles with coins kept in PlayerPrefs. Start rebuilds
 * the button states from the saved purchase flags and the PlayerId pref. Each Select method either
 * buys the vehicle, deducting its price and recording the purchase, or reselects one already
 * owned. The chosen vehicle is saved as PlayerId (0 red, 1 yellow, 2 blue, 3 scooter) and shown by
 * the check sprites; the scooter has no check image, so choosing it clears all three.
 */
using UnityEngine;

public class DetectCentralObject : MonoBehaviour
{
    public UISprite RedCarSelectedImage;
    public UISprite YellowCarSelectedImage;
    public UISprite BlueCarSelectedImage;
    public UISprite BoggySelectedImage;
    public UISprite ScooterSelectedImage;
    public UILabel TotalCoinLabel;
    public UILabel BlueCarCoinLabel;
    public UILabel BlueCarPurchaseLabel;
    public UILabel YellowCarCoinLabel;
    public UILabel YellowCarPurchaseLabel;
    public UILabel BoogyCoinLabel;
    public UILabel BoogyPuchaseLabel;
    public UILabel ScooterCoinLabel;
    public UILabel ScooterPuchaseLabel;
    public GameObject BlueCarBuyButton;
    public GameObject BlueCarCoinImg;
    public GameObject YellowCarCoinImg;
    public GameObject YellowCarBuyButton;
    public GameObject BoogyBuyButton;
    public GameObject BoogyCoinImg;
    public GameObject ScooterBuyButton;
    public GameObject ScooterCoinImg;
	public GameObject PurchaseCoinsPanel;
	public GameObject MeCharacterHUD;
	public GameObject MainMenuHUD;
	public GameObject GarageSwipeTutorialHUD;
	
	public ClickManager_Control clickManager;
    // Use this for initialization
    void Start()
    {
        // Shows the saved balance; an unset Coins pref reads as 0.
        TotalCoinLabel.text = PlayerPrefs.GetInt("Coins").ToString();
        // A bought car hides its price and relabels its button "select". The same changes are made
        // right after a purchase, so the screen looks the same either way.
        if(PlayerPrefs.GetString("purchaseBlueCar").Equals("purchased")){
            BlueCarCoinImg.SetActiveRecursively(false);
            BlueCarCoinLabel.text = string.Empty;
            BlueCarBuyButton.GetComponentInChildren<UILabel>().text = "select";
        }
        if(PlayerPrefs.GetString("purchaseYellowCar").Equals("purchased")){
            YellowCarCoinImg.SetActiveRecursively(false);
            YellowCarCoinLabel.text = string.Empty;
            YellowCarBuyButton.GetComponentInChildren<UILabel>().text = "select";
        }

        if(PlayerPrefs.GetString("purchaseScooter").Equals("purchased")){
            ScooterCoinImg.SetActiveRecursively(false);
            ScooterCoinLabel.text = string.Empty;
            // The scooter's button is a sprite, so its spriteName is switched instead of label
            // text.
            ScooterBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        }
        // Only the car matching PlayerId gets its check sprite; the others keep whatever sprite
        // the scene set. PlayerId 3, the scooter, marks nothing.
        if(PlayerPrefs.GetInt("PlayerId") == 0){
            RedCarSelectedImage.spriteName = "check_bnt";
        }
        else if(PlayerPrefs.GetInt("PlayerId") == 1){
            YellowCarSelectedImage.spriteName = "check_bnt";
        }
        else if(PlayerPrefs.GetInt("PlayerId") == 2){
            BlueCarSelectedImage.spriteName = "check_bnt";
        }
        else if(PlayerPrefs.GetInt("PlayerId") == 3){
        }
    }
	
	void Update(){
		// Back leaves the garage by reloading CarRacing, but not while MainMenuHUD is active.
		if(Input.GetKeyDown(KeyCode.Escape)&& MainMenuHUD.active == false)
    	{
        	Application.LoadLevel("CarRacing");
    	}
	}
    void OnGarageMenuToHomeMenu()
    {
		Application.LoadLevel("CarRacing");
    }
    public void SelectRedCarCharacter()
    {
        // The red car costs nothing and needs no purchase flag.
        PlayerPrefs.SetInt("PlayerId", 0);
		RedCarSelectedImage.spriteName = "check_bnt";
        YellowCarSelectedImage.spriteName = "uncheck";
        BlueCarSelectedImage.spriteName = "uncheck";
    }
    public void SelectBlueCarCharacter()
    {
        // Buys only if the balance is at least 7000 and purchaseBlueCar holds no text. Example:
        // 8500 coins leaves 1500, which is saved and shown. A short balance does nothing, an owned
        // car falls through to the reselect branch, and any other stored value matches no branch.
        if (PlayerPrefs.GetInt("Coins") >= (7000 )&& PlayerPrefs.GetString("purchaseBlueCar").Equals(string.Empty)) {
			clickManager.mNerdFlurry.LogEvent("Purchase Blue Car", false);
			int CurrentCoins = PlayerPrefs.GetInt("Coins") - 7000;
            PlayerPrefs.SetInt("Coins", CurrentCoins);
            PlayerPrefs.SetInt("PlayerId", 2);
			TotalCoinLabel.text = CurrentCoins.ToString();
            BlueCarSelectedImage.spriteName = "check_bnt";
            RedCarSelectedImage.spriteName = "uncheck";
            YellowCarSelectedImage.spriteName = "uncheck";
			BlueCarCoinImg.SetActiveRecursively(false);
			BlueCarCoinLabel.text = " ";
			BlueCarBuyButton.GetComponentInChildren<UILabel>().text = "select";
            // Written last, after the coins and PlayerId, so from then on Start and this method
            // treat the car as owned.
            PlayerPrefs.SetString("purchaseBlueCar", "purchased");
        }
		else if (PlayerPrefs.GetInt("Coins") < (7000) 
						&& PlayerPrefs.GetString("purchaseBlueCar").Equals(string.Empty)) {
		}
		else if(PlayerPrefs.GetString("purchaseBlueCar").Equals("purchased")){
			// Reselecting an owned car changes only PlayerId and the check sprites; no coins are
			// taken.
			PlayerPrefs.SetInt("PlayerId", 2);
            BlueCarSelectedImage.spriteName = "check_bnt";
            RedCarSelectedImage.spriteName = "uncheck";
            YellowCarSelectedImage.spriteName = "uncheck";				
		}
    }
	void OnEnable(){
		// Marks the swipe tutorial as seen without showing GarageSwipeTutorialHUD.
		if(PlayerPrefs.GetInt("GarageSwipeTutorial")==0){
			PlayerPrefs.SetInt("GarageSwipeTutorial", 1);
		}
	}
    public void SelectYellowCarCharacter()
    {
        // Same purchase rule as the blue car at 7000 coins, saving PlayerId 1.
        if (PlayerPrefs.GetInt("Coins") >= (7000 )&& PlayerPrefs.GetString("purchaseYellowCar").Equals(string.Empty)) 
		{
			clickManager.mNerdFlurry.LogEvent("Purchase Yellow Car", false);
			int CurrentCoins = PlayerPrefs.GetInt("Coins") - 7000;
            PlayerPrefs.SetInt("Coins", CurrentCoins);
            PlayerPrefs.SetInt("PlayerId", 1);
			TotalCoinLabel.text = CurrentCoins.ToString();
            YellowCarSelectedImage.spriteName = "check_bnt";
            RedCarSelectedImage.spriteName = "uncheck";
            BlueCarSelectedImage.spriteName = "uncheck";
			YellowCarCoinImg.SetActiveRecursively(false);
			YellowCarCoinLabel.text = " ";
            YellowCarBuyButton.GetComponentInChildren<UILabel>().text = "select";
            PlayerPrefs.SetString("purchaseYellowCar", "purchased");
        }
		else if (PlayerPrefs.GetInt("Coins") < (7000) 
						&& PlayerPrefs.GetString("purchaseYellowCar").Equals(string.Empty)) {
		}
		else if(PlayerPrefs.GetString("purchaseYellowCar").Equals("purchased") ){
			PlayerPrefs.SetInt("PlayerId", 1);
            BlueCarSelectedImage.spriteName = "uncheck";
            RedCarSelectedImage.spriteName = "uncheck";
            YellowCarSelectedImage.spriteName = "check_bnt";
		}
    }
    public void SelectScooterCharacter()
    {
        // The scooter costs 10000 and, unlike the cars, logs no analytics event; for example,
        // 12000 coins leaves 2000.
        if (PlayerPrefs.GetInt("Coins") >= (10000 )&& PlayerPrefs.GetString("purchaseScooter").Equals(string.Empty)) {
			int CurrentCoins = PlayerPrefs.GetInt("Coins") - 10000;
            PlayerPrefs.SetInt("Coins", CurrentCoins);
            PlayerPrefs.SetInt("PlayerId", 3);
			TotalCoinLabel.text = CurrentCoins.ToString();
            BlueCarSelectedImage.spriteName = "uncheck";
            RedCarSelectedImage.spriteName = "uncheck";
            YellowCarSelectedImage.spriteName = "uncheck";
			ScooterCoinImg.SetActiveRecursively(false);
			ScooterCoinLabel.text = " ";
            ScooterBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
            PlayerPrefs.SetString("purchaseScooter", "purchased");
        } 
		else if (PlayerPrefs.GetInt("Coins") < (10000) 
						&& PlayerPrefs.GetString("purchaseScooter").Equals(string.Empty)) 
		{
		}
		else if(PlayerPrefs.GetString("purchaseScooter").Equals("purchased") ){
			PlayerPrefs.SetInt("PlayerId", 3);
            BlueCarSelectedImage.spriteName = "uncheck";
            RedCarSelectedImage.spriteName = "uncheck";
            YellowCarSelectedImage.spriteName = "uncheck";
		}
    }
    /// <summary>
    /// Loads the "test" scene, whereas the back key and OnGarageMenuToHomeMenu load CarRacing.
    /// </summary>
    public void HomeButton()
    {
        Application.LoadLevel("test");
    }
}
