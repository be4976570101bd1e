/*
 * Keeps the player's coin balance and the magnet, shield and bullet upgrade levels in PlayerPrefs.
 * A purchase looks up the price for the current level, pays it only if the saved balance covers
 * it, then raises the level, capped at 5. checkLevel maps a level to a number of seconds that the
 * player car adds to its power-up timing.
 */
using UnityEngine;

public class VirtualStore : MonoBehaviour {
	
	
	ScoreManager scoremanager;
	MainScript mainscript;
	void Start () {
		scoremanager=gameObject.GetComponent<ScoreManager>();
		mainscript=GameObject.Find("GameManager").GetComponent<MainScript>();
	}
	
	public void AddCoins(int CoinsStorage)
	{
		// The new balance is the saved Coins plus ScoreManager's current CoinsScores.
		CoinsStorage=PlayerPrefs.GetInt("Coins")+scoremanager.CoinsScores;
		PlayerPrefs.SetInt("Coins",CoinsStorage);
	}
	public void DeductCoins(int coins)
	{
		coins=PlayerPrefs.GetInt("Coins")-coins;
		PlayerPrefs.SetInt("Coins",coins);
	}
	
	//MagnetUpgradation
	
	public void SetMagnetLevel()
	{
		if(PlayerPrefs.GetInt("MagnetLevel")<5)
		{
			int MagnetLevel=PlayerPrefs.GetInt("MagnetLevel")+1;
			PlayerPrefs.SetInt("MagnetLevel",MagnetLevel);
		}
	}
	
	public void SetShieldLevel()
	{
		if(PlayerPrefs.GetInt("ShieldLevel")<5)
		{
			int ShieldLevel=PlayerPrefs.GetInt("ShieldLevel")+1;
			PlayerPrefs.SetInt("ShieldLevel",ShieldLevel);
		}
	}
	public void SetBulletLevel()
	{
		if(PlayerPrefs.GetInt("BulletLevel")<5)
		{
			int BulletLevel=PlayerPrefs.GetInt("BulletLevel")+1;
			PlayerPrefs.SetInt("BulletLevel",BulletLevel);
		}
	}
	
	/// <summary>
	/// Level 0 gives 7 s and each level adds 3, up to 19 at level 4, then 21 at level 5; any other
	/// level gives 0.
	/// </summary>
	public float checkLevel(int level)
	{
		switch(level)
		{
			case 0:
				return 7;
			case 1:
				return 10;
			case 2:
				return 13;
			case 3:
				return 16;
			case 4:
				return 19;
			case 5:
				return 21;
			default:
				return 0;
		}
	}
	
	/// <summary>
	/// Price of upgrading from the given level, e.g. 3000 at level 2; level 5 and any unlisted
	/// level return 0.
	/// </summary>
	public int GetRequiredCoins(int level)
	{
		switch(level)
		{
			case 0:
				return 500;
			case 1:
				return 1500;
			case 2:
				return 3000;
			case 3:
				return 7000;
			case 4:
				return 10000;
			default:
				return 0;
		}
	}
	
	public void PurchaseMagnet()
	{
		// E.g. with MagnetLevel 2 and 3500 coins, 3000 is paid, 500 remain, and the level becomes
		// 3.
		int coins= GetRequiredCoins(PlayerPrefs.GetInt("MagnetLevel"));
		if(coins<=PlayerPrefs.GetInt("Coins"))
		{
			int coin=PlayerPrefs.GetInt("Coins")-coins;
			PlayerPrefs.SetInt("Coins",coin);
			SetMagnetLevel();
		}
	}
	public void PurchaseSheild()
	{
		int coins= GetRequiredCoins(PlayerPrefs.GetInt("ShieldLevel"));
		if(coins<=PlayerPrefs.GetInt("Coins"))
		{
			int coin=PlayerPrefs.GetInt("Coins")-coins;
			PlayerPrefs.SetInt("Coins",coin);
			SetShieldLevel();
		}
		
	}
	public void PurchaseBullet()
	{
		int coins= GetRequiredCoins(PlayerPrefs.GetInt("BulletLevel"));
		if(coins<=PlayerPrefs.GetInt("Coins"))
		{
			int coin=PlayerPrefs.GetInt("Coins")-coins;
			PlayerPrefs.SetInt("Coins",coin);
			// A bullet purchase also adds 6 to the stored bullet count.
			int bullet=PlayerPrefs.GetInt("BulletCount")+6;
			PlayerPrefs.SetInt("BulletCount",bullet);
			SetBulletLevel();
		}
	}
	
}
