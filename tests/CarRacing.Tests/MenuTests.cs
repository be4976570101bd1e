/*
 * Checks the splash, first-launch defaults, the coin reward, the shop and store prices, the
 * garage, the settings and the way back from each screen. Each test starts with an empty prefs
 * file, and actions go through typed commands as the game's own buttons send them. Results are
 * read back from PlayerPrefs and from labels and sprites. Calling Open a second time reloads the
 * CarRacing scene but keeps the prefs file, so it stands for a later launch of the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace CarRacing.Tests
{
	/// <summary>The splash, the main menu and the screens reached from it.</summary>
	public class MenuTests : GameTest
	{
		[Fact]
		public void Splash_OpensTheCarRacingScene()
		{
			Host.Load("Splash");
			// Three frames are enough for the splash to call LoadLevel. The menu panel being
			// active shows that the CarRacing scene was really loaded.
			Host.Step(3);
			Assert.True(Printed("Application.LoadLevel CarRacing"));
			Assert.True(Go("MainMenuPanel").active);
		}

		[Fact]
		public void FirstLaunch_GivesDefaults_SoundSettingMutes_BackQuitsAndEndsAnalytics()
		{
			Open();
			// These values are the defaults given on a first launch: 10 bullets, 1000 coins and
			// the rate-app flag set to 1.
			Assert.Equal(10, PlayerPrefs.GetInt("BulletCount"));
			Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, PlayerPrefs.GetInt("RateAppDialog"));
			Assert.False(Get<AudioSource>("AudioManager").mute);

			// Sound is read when the scene starts, so the setting takes effect at the next Open.
			PlayerPrefs.SetString("sound", "off");
			Open();
			Assert.True(Get<AudioSource>("AudioManager").mute);

			// On the main menu, Back ends the timed analytics event and the session, then asks to
			// quit. On any other screen Back goes home instead, as the theory at the end shows.
			Do("key escape");
			Assert.True(Printed("NerdFlurry.EndTimedEvent Drift City Event"));
			Assert.True(Printed("NerdFlurry.EndSession"));
			Assert.True(Host.QuitRequested);
		}

		[Fact]
		public void FirstLaunchDefaults_AreSetOnlyOnce()
		{
			Open();
			// If the defaults were applied again at the next launch, Coins would go back to 1000
			// and BulletCount to 10.
			PlayerPrefs.SetInt("Coins", 5);
			PlayerPrefs.SetInt("BulletCount", 0);
			Open();
			Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(0, PlayerPrefs.GetInt("BulletCount"));
		}

		[Fact]
		public void ThousandCoinReward_FromTheMenu_PaysOnceAndBlocksTheEarnCoinsPanel()
		{
			Open();
			// The reward adds 1000 to the default 1000. The second click and the Facebook like in
			// the earn-coins panel add nothing more, and no error may be logged on the way.
			Do("send MainMenuPanel GetThousandButtonOnClick");
			Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("thousand_deactive_btn", Get<UISprite>("GetThousandButton/Background").spriteName);
			Assert.Equal("fb_gray_icon", Get<UISprite>("GetThousandButton/FbBlueColor").spriteName);
			Do("send MainMenuPanel GetThousandButtonOnClick");
			Do("send ClickManager OnMainMenuToShop");
			Do("send EarnCoinPanel FaceBookLikeButton");
			Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("LIKED", Text("EarnCoinPanel/FaceBookButton/Label"));
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void ThousandCoinReward_FromTheEarnCoinsPanel_BlocksTheMenuButton()
		{
			Open();
			// Here the same reward is taken from the earn-coins panel first, and the menu button
			// is still greyed after a reload, so the block is kept in the prefs.
			Do("send ClickManager OnMainMenuToShop");
			Do("send EarnCoinPanel FaceBookLikeButton");
			Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("2000", Text("ShopMenu/TotalCoins"));
			Open();
			Assert.Equal("thousand_deactive_btn", Get<UISprite>("GetThousandButton/Background").spriteName);
			Do("send MainMenuPanel GetThousandButtonOnClick");
			Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void Shop_SellsUpgradesLevelByLevel_AndBullets_AndRefusesWhenCoinsAreShort()
		{
			Open();
			// Trace: the magnet at level 0 costs 500, leaving 2500 - 500 = 2000 and a next price
			// of 1500. Two shields cost 500 + 1500 = 2000, leaving 0 at level 2. With 0 coins the
			// next shield and a bullet pack are refused. From 250, a bullet pack costs 100 and
			// adds 6 bullets, 10 + 6 = 16.
			PlayerPrefs.SetInt("Coins", 2500);
			Do("send ClickManager OnMainMenuToShop");
			Assert.Equal("2500", Text("ShopMenu/TotalCoins"));
			Assert.Equal("500", Text("MagnetPrice"));

			Do("send ShopMenu DeductCoinsForMagnet");
			Assert.Equal(1, PlayerPrefs.GetInt("MagnetLevel"));
			Assert.Equal("2000", Text("ShopMenu/TotalCoins"));
			Assert.Equal("1500", Text("MagnetPrice"));
			Assert.Equal(0.195f, Get<UISlider>("MagnetBar").sliderValue);

			Do("send ShopMenu DeductCoinsForShield");
			Do("send ShopMenu DeductCoinsForShield");
			Assert.Equal(2, PlayerPrefs.GetInt("ShieldLevel"));
			Assert.Equal("0", Text("ShopMenu/TotalCoins"));
			Assert.Equal(0.404f, Get<UISlider>("ShieldBar").sliderValue);

			Do("send ShopMenu DeductCoinsForShield");
			Do("send ShopMenu DeductCoinsForBullet");
			Assert.Equal(2, PlayerPrefs.GetInt("ShieldLevel"));
			Assert.Equal(10, PlayerPrefs.GetInt("BulletCount"));

			PlayerPrefs.SetInt("Coins", 250);
			Do("send ShopMenu DeductCoinsForBullet");
			Assert.Equal(16, PlayerPrefs.GetInt("BulletCount"));
			Assert.Equal("150", Text("ShopMenu/TotalCoins"));
		}

		[Fact]
		public void ShopTabs_PutTheGridBack_StopItsSpring_AndSwitchThePanel()
		{
			Open();
			Do("send ClickManager OnMainMenuToShop");
			var grid = Go("StoreGrid");
			grid.transform.localPosition = new Vector3(-300, 0, 0);
			Do("send ShopMenu OnClickShopMenuStoreActive");
			Assert.Equal(Vector3.zero, grid.transform.localPosition);
			Assert.False(grid.GetComponent<SpringPosition>().enabled);
			Assert.Equal("Store", Text("TopText"));
			Assert.False(Go("BoostPanel").active);
			Do("send ShopMenu OnClickShopMenuEarnCoinActive");
			Assert.Equal("EarnCoins", Text("TopText"));
			Do("send ShopMenu OnClickShopMenuBoostActive");
			Assert.Equal("Boost", Text("TopText"));
			Assert.True(Go("BoostPanel").active);
		}

		[Fact]
		public void ShopBars_FollowTheLevelTable()
		{
			Open();
			Do("send ClickManager OnMainMenuToShop");
			var shop = Get<ShopPanel_Script>("ShopMenu");
			var bar = Get<UISlider>("MagnetBar");
			// Bar value and price for each level. Level 5 still shows 10000 because the table has
			// no higher price.
			float[] values = { 0, 0.195f, 0.404f, 0.577f, 0.768f, 1f };
			string[] prices = { "500", "1500", "3000", "7000", "10000", "10000" };
			for (int level = 0; level <= 5; level++)
			{
				shop.MagnetProgressSliderUpdate(level);
				Assert.Equal(values[level], bar.sliderValue);
				Assert.Equal(prices[level], Text("MagnetPrice"));
			}
			shop.MagnetProgressSliderUpdate(0);
			Assert.Equal(1f, bar.sliderValue);
			shop.ShieldProgressSliderUpdate(3);
			// The shield bar reads the same table as the magnet bar.
			Assert.Equal(0.577f, Get<UISlider>("ShieldBar").sliderValue);
			Assert.Equal("7000", Text("ShieldPrice"));
		}

		[Fact]
		public void Store_PricesAndDurationsByLevel_CapAtFive()
		{
			Open();
			var store = Get<VirtualStore>("GameManager");
			// Durations run 7 to 21 for levels 0 to 5 and give 0 above. Prices give 0 at level 5,
			// so the level cap, not the price, stops the sixth and seventh purchase. The five paid
			// steps total 500 + 1500 + 3000 + 7000 + 10000 = 22000.
			Assert.Equal(new float[] { 7, 10, 13, 16, 19, 21, 0 }, Enumerable.Range(0, 7).Select(store.checkLevel));
			Assert.Equal(new[] { 500, 1500, 3000, 7000, 10000, 0 }, Enumerable.Range(0, 6).Select(store.GetRequiredCoins));
			PlayerPrefs.SetInt("Coins", 100000);
			for (int i = 0; i < 7; i++) store.PurchaseMagnet();
			Assert.Equal(5, PlayerPrefs.GetInt("MagnetLevel"));
			Assert.Equal(100000 - 22000, PlayerPrefs.GetInt("Coins"));
			// 499 is one coin short of the cheapest price, so both purchases must leave the levels
			// and the coins untouched.
			PlayerPrefs.SetInt("Coins", 499);
			store.PurchaseSheild();
			store.PurchaseBullet();
			Assert.Equal(0, PlayerPrefs.GetInt("ShieldLevel"));
			Assert.Equal(0, PlayerPrefs.GetInt("BulletLevel"));
			Assert.Equal(499, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void Garage_BuysOrSelectsCars_RefusesWhenPoor_AndTheChosenCarDrives()
		{
			Open();
			Do("send ClickManager OnMainMenuToGarage");
			// The red car is the one owned at the start. Buying blue needs more than 1000 and
			// costs 17500 - 10500 = 7000, and the scooter costs 10500 - 500 = 10000.
			Assert.Equal("1000", Text("GaragePanel/TotalCoins"));
			Assert.Equal("check_bnt", Get<UISprite>("RedCarRow/Check").spriteName);
			Do("send GaragePanel SelectBlueCarCharacter");
			Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(0, PlayerPrefs.GetInt("PlayerId"));

			PlayerPrefs.SetInt("Coins", 17500);
			Do("send GaragePanel SelectBlueCarCharacter");
			Assert.Equal(10500, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(2, PlayerPrefs.GetInt("PlayerId"));
			Assert.Equal("check_bnt", Get<UISprite>("BlueCarRow/Check").spriteName);
			Assert.Equal("uncheck", Get<UISprite>("RedCarRow/Check").spriteName);
			Assert.Equal("select", Text("BlueCarRow/BuyButton/Label"));

			Do("send GaragePanel SelectScooterCharacter");
			Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
			Assert.Equal("select", Get<UISprite>("ScooterRow/BuyButton/Background").spriteName);
			Do("send GaragePanel SelectYellowCarCharacter");
			Assert.Equal(3, PlayerPrefs.GetInt("PlayerId"));
			Do("send GaragePanel SelectRedCarCharacter");
			// Selecting a car that is already bought only changes PlayerId, so the coins stay at
			// 500.
			Do("send GaragePanel SelectBlueCarCharacter");
			Assert.Equal(2, PlayerPrefs.GetInt("PlayerId"));
			Assert.Equal(500, PlayerPrefs.GetInt("Coins"));

			Open();
			// The bought car is kept across a reload: it is the one driven, and its garage row no
			// longer shows a price coin.
			Assert.True(Go("Player/PlayerCar/BlueCar").active);
			Assert.False(Go("Player/PlayerCar/RedCar").active);
			Do("send ClickManager OnMainMenuToGarage");
			Assert.False(Go("BlueCarRow/CoinImg").active);
			Assert.Equal("check_bnt", Get<UISprite>("BlueCarRow/Check").spriteName);

			PlayerPrefs.SetInt("PlayerId", 3);
			Open();
			Assert.True(Go("Player/PlayerCar/RedCar").active);
			Assert.False(Go("Player/PlayerCar/YellowCar").active || Go("Player/PlayerCar/BlueCar").active);
		}

		[Fact]
		public void Settings_ToggleSoundAndVibration_KeptAcrossRuns()
		{
			Open();
			// Sound and vibration are stored in the prefs, so after Open the labels and sprites
			// come back from them. Toggling sound again writes "on" and unmutes.
			Do("send ClickManager OnButtonSettingOn");
			Assert.Equal("Sound On", Text("Sound_Label"));
			Do("send SettingPanel SoundButton");
			Do("send SettingPanel VibrateButton");
			Assert.Equal("off", PlayerPrefs.GetString("sound"));
			Assert.Equal("setting_mute", Get<UISprite>("SettingPanel/SoundButton/Background").spriteName);
			Assert.True(Get<AudioSource>("AudioManager").mute);
			Assert.Equal("Vibration Off", Text("Vibrate_Label"));

			Open();
			Do("send ClickManager OnButtonSettingOn");
			Assert.Equal("Sound Off", Text("Sound_Label"));
			Assert.Equal("vibration_off", Get<UISprite>("VibrateButton/Background").spriteName);
			Do("send SettingPanel SoundButton");
			Assert.Equal("on", PlayerPrefs.GetString("sound"));
			Assert.False(Get<AudioSource>("AudioManager").mute);
		}

		[Fact]
		public void MenuAnimationEvents_RevealTheButtons()
		{
			Open();
			// The buttons are revealed over time by animation events, garage and store by half a
			// second and the leaderboard by one second.
			Assert.False(Go("GarageButton").active);
			Host.Run(0.5f);
			Assert.True(Go("GarageButton").active);
			Assert.True(Go("StoreButton").active);
			Assert.False(Go("LeaderBoardButton").active);
			Host.Run(0.5f);
			Assert.True(Go("LeaderBoardButton").active);
		}

		[Theory]
		[InlineData("OnMainMenuToShop", "send ShopMenu OnClickHomeButtonFromShpMenu")]
		[InlineData("OnMainMenuToGarage", "send GaragePanel OnGarageMenuToHomeMenu")]
		[InlineData("OnButtonSettingOn", "send ClickManager OnSettingReturnMainMenuHome")]
		[InlineData("LeaderBoardButtonOnClick", "send LeaderBoardHUD HomeBtnClick")]
		[InlineData("OnMainMenuToShop", "key escape")]
		[InlineData("OnMainMenuToGarage", "key escape")]
		[InlineData("OnButtonSettingOn", "key escape")]
		[InlineData("LeaderBoardButtonOnClick", "key escape")]
		public void ScreensBackKeyAndHomeButtons_ReturnToTheMenuScene(string open, string back)
		{
			// Each screen is opened from the menu, then left by its home button or by Back. Either
			// way CarRacing is reloaded and the game does not quit, unlike Back on the menu
			// itself.
			Open();
			Do("send ClickManager " + open);
			Assert.False(Go("MainMenuPanel").active);
			Do(back);
			Assert.True(Printed("Application.LoadLevel CarRacing"));
			Assert.True(Go("MainMenuPanel").active);
			Assert.False(Host.QuitRequested);
		}
	}
}
