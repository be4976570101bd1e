/*
 * Drives the shop screen from values kept in PlayerPrefs. OnEnable shows the coin total and sets
 * the magnet and shield bars and labels from their saved levels. The magnet and shield purchase
 * handlers call VirtualStore and then refresh the bar and total, while bullets are bought directly
 * here. The tab handlers snap the store grid back to the position captured in Start and switch the
 * title and boost panel.
 */
using UnityEngine;

public class ShopPanel_Script : MonoBehaviour {

    public GameObject MainMenuHUD;
    public GameObject BoostPanel;
    public GameObject EarnCoin;
    public GameObject MainMenuPannel;
    public GameObject StoreGridObjectPannel;
	public GameObject _progressbarMagnet;
	public GameObject _progressbarShield;
	private UISlider sliderMagnet;
	private UISlider sliderShield;
	
	public GameObject StoreGrid;
    private Vector3 StoreGridPosition;
    public Vector3 StoreGridPanelPosition;
    
    public VirtualStore VirtualStoreRef;
   
    public UILabel TopTextLabel;
    public UILabel ShieldScoreLabel;
    public UILabel MagnetScoreLabel;
    public UILabel BulletScoreLabel;

    public UILabel TotalUserCoins;
    
    /// <summary>
    /// Cached in Awake, which Unity runs before OnEnable, so the slider updates in OnEnable find
    /// them.
    /// </summary>
    void Awake () {
		sliderMagnet=_progressbarMagnet.GetComponent<UISlider>();
		sliderShield=_progressbarShield.GetComponent<UISlider>();
    }
	
    void Start()
    {
        // Captured once so each tab handler can put the grid back where it started.
        StoreGridPosition = StoreGrid.transform.localPosition;
        StoreGridPanelPosition = StoreGridObjectPannel.transform.localPosition;
    }
    void OnEnable()
    {
        TopTextLabel.text = "Boost";
        ShowTotalCoins();
		MagnetProgressSliderUpdate(PlayerPrefs.GetInt("MagnetLevel"));
		ShieldProgressSliderUpdate(PlayerPrefs.GetInt("ShieldLevel"));
    }
	
	void Update () {
		 if (Input.GetKeyDown(KeyCode.Escape)) {
			 // Escape reloads CarRacing only while MainMenuHUD is inactive.
			 if(!MainMenuHUD.active){
				 Application.LoadLevel("CarRacing");
			 }
		 }
	}
	
    public void ShowTotalCoins()
    {
        int TotalCoins = PlayerPrefs.GetInt("Coins");
        TotalUserCoins.text = TotalCoins.ToString();

    }


    public void ShowRequiredCoinsForMagnet()
    {
        // Overwrites the same label that MagnetProgressSliderUpdate writes, using VirtualStore's
        // figure for the saved level.
        MagnetScoreLabel.text = VirtualStoreRef.GetRequiredCoins(PlayerPrefs.GetInt("MagnetLevel")).ToString();
    }
    public void DeductCoinsForMagnet()
    {
        // VirtualStore performs the purchase; the bar and total are then re-read from the saved
        // level and coins.
        VirtualStoreRef.PurchaseMagnet();
		MagnetProgressSliderUpdate(PlayerPrefs.GetInt("MagnetLevel"));
        ShowTotalCoins();
    }

    public void ShowRequiredCoinsForBullet()
    {
        BulletScoreLabel.text = VirtualStoreRef.GetRequiredCoins(PlayerPrefs.GetInt("BulletLevel")).ToString();
    }
    public void DeductCoinsForBullet()
    {
        // Costs a flat 100 coins for 6 bullets: 250 coins become 150 and BulletCount rises by 6.
        // With fewer than 100 coins nothing changes, but the total is still refreshed.
        if (100 <= PlayerPrefs.GetInt("Coins"))
        {
            int CurrentCoins = PlayerPrefs.GetInt("Coins") - 100;
            PlayerPrefs.SetInt("Coins", CurrentCoins);
            //bullet implementation
            int NoOfBullets = PlayerPrefs.GetInt("BulletCount") + 6;
            PlayerPrefs.SetInt("BulletCount", NoOfBullets);
        }
        ShowTotalCoins();
    }

    public void ShowRequiredCoinsForShield()
    {
        ShieldScoreLabel.text = VirtualStoreRef.GetRequiredCoins(PlayerPrefs.GetInt("ShieldLevel")).ToString();
    }
    public void DeductCoinsForShield()
    {
        VirtualStoreRef.PurchaseSheild();
		ShieldProgressSliderUpdate(PlayerPrefs.GetInt("ShieldLevel"));
        ShowTotalCoins();
    }

    public void OnClickShopMenuBoostActive()
    {
        StoreGrid.transform.localPosition = StoreGridPosition;
        // Disabling the grid's SpringPosition stops it from pulling the grid away from the
        // position just restored.
        if (StoreGrid.GetComponent<SpringPosition>())
            StoreGrid.GetComponent<SpringPosition>().enabled = false;
        TopTextLabel.text = "Boost";
        BoostPanel.SetActiveRecursively(true);
    }
    void OnClickShopMenuEarnCoinActive()
    {
        StoreGrid.transform.localPosition = StoreGridPosition;
        if (StoreGrid.GetComponent<SpringPosition>())
            StoreGrid.GetComponent<SpringPosition>().enabled = false;
        TopTextLabel.text = "EarnCoins";
        // The Earn Coins and Store tabs differ only in their title; both hide the boost panel.
        BoostPanel.SetActiveRecursively(false);
    }
    void OnClickShopMenuStoreActive()
    {
        StoreGrid.transform.localPosition = StoreGridPosition;
        if (StoreGrid.GetComponent<SpringPosition>())
            StoreGrid.GetComponent<SpringPosition>().enabled = false;
        TopTextLabel.text = "Store";
        BoostPanel.SetActiveRecursively(false);
    }

    void OnClickHomeButtonFromShpMenu()
    {
        Application.LoadLevel("CarRacing");
    }
	
	
	public void MagnetProgressSliderUpdate(int barLevel){
		// Level 0 sets only the label and leaves the slider where it was. Levels 4 and 5 show the
		// same text, and values outside 0 to 5 change nothing.
		switch(barLevel){
			case 0:
				MagnetScoreLabel.text="500";
				break;
			
			case 1:
				sliderMagnet.sliderValue=0.195f;
				MagnetScoreLabel.text="1500";
				break;
			
			case 2:
				sliderMagnet.sliderValue=0.404f;
				MagnetScoreLabel.text="3000";
				break;
			case 3:
				sliderMagnet.sliderValue=0.577f;
				MagnetScoreLabel.text="7000";
				break;
			
			case 4:
				sliderMagnet.sliderValue=0.768f;
				MagnetScoreLabel.text="10000";
				break;
			
			case 5:
				sliderMagnet.sliderValue=1f;
				MagnetScoreLabel.text="10000";
				break;
			}
	}
	
	public void ShieldProgressSliderUpdate(int barLevel){
		// Same level table as the magnet bar, applied to the shield slider and label.
		switch(barLevel){
			case 0:
				ShieldScoreLabel.text="500";
				break;
			
			case 1:
				sliderShield.sliderValue=0.195f;
				ShieldScoreLabel.text="1500";
				break;
			
			case 2:
				sliderShield.sliderValue=0.404f;
				ShieldScoreLabel.text="3000";
				break;
			case 3:
				sliderShield.sliderValue=0.577f;
				ShieldScoreLabel.text="7000";
				break;
			case 4:
				sliderShield.sliderValue=0.768f;
				ShieldScoreLabel.text="10000";
				break;
			case 5:
				sliderShield.sliderValue=1f;
				ShieldScoreLabel.text="10000";
				break;
			}
	}
	
	
}
