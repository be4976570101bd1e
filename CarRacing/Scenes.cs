/*
 * Builds the game's scenes from code. Register hands the host one builder for each scene name. The
 * Splash builder makes a single object, and BuildCarRacing makes the whole race scene. Small
 * helpers (Obj, Label, Sprite, Button, Box, Art, Prefab) create objects and components.
 * BuildCarRacing then wires the scripts together by setting their public fields, so one object or
 * label is often held by several scripts. EnableTouch is only read while BuildCarRacing runs, so
 * it must be set before that scene is built, as Program does.
 */
using System.Linq;
using UnityEngine;

namespace CarRacing
{
	/// <summary>
	/// The game's two scenes, built in code: every object the scripts look up by name or tag or hold in a
	/// public field, with the values the Unity scenes held. Art is a blank placeholder with a name.
	/// </summary>
	public static class Scenes
	{
		/// <summary>A touch device: tilt and touch instead of the arrow keys and the mouse.</summary>
		public static bool EnableTouch;

		/// <summary>
		/// Each name gets a builder delegate. EnableTouch is read by the CarRacing builder only
		/// when that builder runs.
		/// </summary>
		public static void Register()
		{
			Host.Register("Splash", () => new GameObject("Splash").AddComponent<SplashScript>());
			Host.Register("CarRacing", BuildCarRacing);
		}

		/// <summary>
		/// The parent is set before localPosition, so x, y and z are relative to the parent. For
		/// example, ObjectsSpawnPoint sits 2.9 ahead of its road segment wherever that segment is
		/// placed. An object created with active false prints nothing in Program.Show, and neither
		/// do its children.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name) { tag = tag, active = active };
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// Callers that need the object rather than the label take it through .gameObject.
		/// </summary>
		static UILabel Label(string name, GameObject parent, string text, bool active = true)
		{
			var label = Obj(name, parent, active).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static GameObject Sprite(string name, GameObject parent, string sprite, bool active = true)
		{
			var go = Obj(name, parent, active);
			go.AddComponent<UISprite>().spriteName = sprite;
			return go;
		}

		/// <summary>An NGUI button: a Background sliced sprite and a label.</summary>
		static GameObject Button(string name, GameObject parent, string text, bool active = true, string labelName = "Label", string sprite = "button")
		{
			// The Background and label children get the same active flag as the button, so a
			// hidden button is hidden throughout.
			var go = Obj(name, parent, active);
			Obj("Background", go, active).AddComponent<UISlicedSprite>().spriteName = sprite;
			Label(labelName, go, text, active);
			return go;
		}

		/// <summary>
		/// The size is the box's full extent, and only the centre's y can be offset.
		/// Physics.Overlap compares centre distances against half the summed sizes. For example,
		/// the player's 0.8 depth against an enemy's 1 overlaps when the z centres are less than
		/// 0.9 apart. The trigger flag decides between OnTrigger* and OnCollisionEnter messages.
		/// </summary>
		static void Box(GameObject go, float x, float y, float z, bool trigger, float centerY = 0)
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(x, y, z);
			box.center = new Vector3(0, centerY, 0);
			box.isTrigger = trigger;
		}

		/// <summary>
		/// A material with only a name, which is what Program.Show prints for it.
		/// </summary>
		static Material Mat(string name) { return new Material { name = name }; }

		/// <summary>Placeholder art: a renderer whose shared material is named after the object.</summary>
		static GameObject Art(GameObject go)
		{
			// For example, Road0's renderer gets a material named Road0. Reading renderer.material
			// later swaps in a copy of it.
			go.AddComponent<Renderer>().sharedMaterial = Mat(go.name);
			return go;
		}

		static GameObject Prefab(GameObject go)
		{
			Host.Prefab(go);
			return go;
		}

		/// <summary>
		/// The tag equals the name, so Magnet is tagged "Magnet". Pickups have no Rigidbody, so
		/// Physics only reports their overlaps with an object that has one, such as the player.
		/// </summary>
		static GameObject Pickup(string name)
		{
			var go = Obj(name, null, true, name);
			Box(go, 0.5f, 0.5f, 0.5f, true);
			return Prefab(go);
		}

		/// <summary>
		/// Road0 and Road2 get a TunnelExit marker, and Road1 gets TunnelEnter. Both the spawn
		/// point and the 4 by 2 marker trigger sit at z 2.9. Only Road2 gets a BarricadeSpawnPoint,
		/// at z 1.5.
		/// </summary>
		static GameObject Segment(int id, string marker, bool barricade)
		{
			var road = Art(Obj("Road" + id));
			road.AddComponent<Platform_Behaviour>();
			Obj("ObjectsSpawnPoint", road, true, "Untagged", 0, 0, 2.9f);
			Box(Obj("TunnelMarker", road, true, marker, 0, 0, 2.9f), 4, 2, 0.2f, true);
			if (barricade) Obj("BarricadeSpawnPoint", road, true, "Untagged", 0, 0, 1.5f);
			return Prefab(road);
		}

		/// <summary>
		/// Each enemy has its own Rigidbody, different from the player's. Their solid boxes
		/// therefore send OnCollisionEnter to both objects once, in the step where the overlap
		/// starts. Layer 8 matters to Physics.IgnoreLayerCollision, which keys pairs as
		/// layer*32+other, for example 8*32+9 = 264 with the player.
		/// </summary>
		static GameObject EnemyCar(string name, string tag, bool police)
		{
			var car = Obj(name, null, true, tag);
			car.layer = 8;
			car.AddComponent<Rigidbody>();
			Box(car, 0.5f, 0.5f, 1f, false, 0.25f);
			var enemy = car.AddComponent<Enemy_Behaviour>();
			Obj("Body", car).AddComponent<Renderer>().sharedMaterial = Mat(name);
			// Four indicator lights in order. The first two become LIndicatorLight and the last
			// two RIndicatorLight.
			var lights = new[] { "LIndicator0", "LIndicator1", "RIndicator0", "RIndicator1" }.Select(n => Art(Obj(n, car))).ToArray();
			enemy.LIndicatorLight = lights.Take(2).ToArray();
			enemy.RIndicatorLight = lights.Skip(2).ToArray();
			// Index 0 is the texture named IndicatorOff and index 1 is IndicatorOn.
			enemy.IndicatorTexture = new[] { new Texture2D(1, 1) { name = "IndicatorOff" }, new Texture2D(1, 1) { name = "IndicatorOn" } };
			enemy.fireparticle = Obj("Fire", car);
			// The chained assignment puts the same two-element array in both policeLight.Lights
			// and enemy.PoliceLights.
			if (police) car.AddComponent<policeLight>().Lights = enemy.PoliceLights = new[] { Obj("PoliceLightRed", car), Obj("PoliceLightBlue", car) };
			return Prefab(car);
		}

		/// <summary>Five rows of rank, name and score labels.</summary>
		static UILabel[][] Rows(GameObject board)
		{
			// The result is indexed by column first (0 Rank, 1 Name, 2 Score), then by row 0 to 4.
			// So result[0][2] is the Rank label under Row2. Each Row object holds three labels
			// named Rank, Name and Score.
			var rows = Enumerable.Range(0, 5).Select(i => Obj("Row" + i, board)).ToArray();
			return new[] { "Rank", "Name", "Score" }.Select(n => rows.Select(r => Label(n, r, "")).ToArray()).ToArray();
		}

		static void BuildCarRacing()
		{
			// These five components share one object, and the other scripts reach them through the
			// fields set below.
			var gameManager = Obj("GameManager");
			var main = gameManager.AddComponent<MainScript>();
			main.gamestate = GameState.None;
			var score = gameManager.AddComponent<ScoreManager>();
			var road = gameManager.AddComponent<Road_Platform>();
			var store = gameManager.AddComponent<VirtualStore>();
			var curve = gameManager.AddComponent<CurvePath>();
			curve._curveDir = CurveDir.None;

			// Camera.main returns the first active object tagged MainCamera that has a Camera, so
			// this tag is what makes it the main camera. CamStartAnim has no events, so playing it
			// only advances its time for 2 seconds.
			var cam = Obj("MainCamera", null, true, "MainCamera", 0, 1.4f, -1.8f);
			cam.AddComponent<Camera>();
			cam.AddComponent<Camera_Script>();
			cam.AddComponent<CamShake>();
			cam.AddComponent<Animation>().AddClip(new AnimationClip { length = 2f }, "CamStartAnim");
			// The AudioSource on this camera child is also the player's AudioSourceRef.
			var audioGO = Obj("AudioManager", cam);
			var source = audioGO.AddComponent<AudioSource>();
			var audioManager = audioGO.AddComponent<AudiomanagerScript>();
			audioManager.MyAudioClip = new[] { "engine", "boost", "hit", "coin", "shield", "magnet", "start1", "start2", "start3", "go" }
				.Select(n => new AudioClip { name = n }).ToArray();

			var click = Obj("ClickManager").AddComponent<ClickManager_Control>();
			click.MainScriptRef = main;
			click.VirtualStoreRef = store;
			click.MainBg = Obj("MainBg");

			// Player
			var player = Obj("Player", null, true, "Player");
			// Layer 9 is the player's layer for IgnoreLayerCollision. The 0.4 by 0.5 by 0.8 solid
			// box is raised by 0.25, like the enemies' boxes.
			player.layer = 9;
			player.AddComponent<Rigidbody>();
			Box(player, 0.4f, 0.5f, 0.8f, false, 0.25f);
			var pb = player.AddComponent<Player_Behaviour>();
			// The value is copied once here, so changing Scenes.EnableTouch after the build does
			// not reach this player.
			pb.EnableTouch = EnableTouch;
			pb.ClickManagerRef = click;
			pb.AudioSourceRef = source;
			pb.NormalMat = Mat("PlayerNormal");
			pb.RedMat = Mat("PlayerRed");
			var playerCar = Obj("PlayerCar", player);
			// This renderer holds the very Material in pb.NormalMat. After someone reads its
			// renderer.material, it holds a copy instead.
			Obj("player", playerCar).AddComponent<Renderer>().sharedMaterial = pb.NormalMat;
			// Only the red car, owned from the start, shows unless Road_Platform picks another.
			road.PlayersGO = new[] { "RedCar", "YellowCar", "BlueCar" }.Select(n =>
			{
				var car = Obj(n, playerCar);
				Obj("TyreLeft", car).AddComponent<Tyre_Script>();
				Obj("TyreRight", car).AddComponent<Tyre_Script>();
				// Only RedCar and its tyres start active. The other two cars are built but hidden.
				car.SetActiveRecursively(n == "RedCar");
				return car;
			}).ToArray();
			Art(Obj("NitroFire1", player));
			Art(Obj("NitroFire2", player));
			Obj("WeponsStore", player);
			// One inactive shield object, held by both Player_Behaviour and MainScript.
			var shield = Obj("CarShield", player, false);
			shield.AddComponent<Renderer>().sharedMaterial = Mat("Shield");
			shield.AddComponent<ShieldAnimation>();
			pb.CarShield = main.CarShield = shield;
			// PlayerRange has no body of its own, so its attachedRigidbody is the Player's. Pairs
			// with the player's own box are therefore skipped, while overlaps with enemies, coins
			// or pickups produce trigger messages on it.
			var range = Obj("PlayerRange", player, true, "PlayerRange");
			Box(range, 6, 2, 8, true);
			range.AddComponent<PlayerRange>().RoadPlatform_ref = road;
			// The muzzle flash and the tutorial trigger are root objects that start inactive, not
			// children of the player.
			pb.GunMuzzleFlash = Art(Obj("GunMuzzleFlash", null, false));
			pb.TutorialGO = Obj("TutCollider", null, false, "TutCollider");
			Box(pb.TutorialGO, 4, 2, 0.5f, true);
			pb.TiltTutorialPanel = Label("TiltTutorialPanel", null, "Tilt to steer", false).gameObject;
			pb.BoostTutorialPanel = Label("BoostTutorialPanel", null, "Hold the left half to boost", false).gameObject;
			pb.BulletPowerTutorial = Label("BulletPowerTutorial", null, "Tap the right half to fire", false).gameObject;

			// Prefabs
			road.Platform = new[] { Segment(0, "TunnelExit", false), Segment(1, "TunnelEnter", false), Segment(2, "TunnelExit", true) };
			// The three segments' shared materials, in segment order and as the same instances. A
			// segment whose renderer.material is read stops sharing its material with this array.
			curve.Mats = road.Platform.Select(p => p.renderer.sharedMaterial).ToArray();
			// Enemy tags are EnemyCar, EnemyCar2 and PoliceAsset, so scripts can tell the three
			// kinds apart by tag.
			road.EnemyCars = new[] { EnemyCar("Car", "EnemyCar", false), EnemyCar("Van", "EnemyCar2", false), EnemyCar("Police", "PoliceAsset", true) };
			road.powerupArray = new[] { Pickup("Magnet"), Pickup("Shield") };
			road.BulletPower = Pickup("BulletPower");
			// The bullet trigger has no Rigidbody. It only reports overlaps with objects that have
			// one, such as the enemy cars.
			var bullet = Obj("Bullet", null, true, "Bullet");
			Box(bullet, 0.2f, 0.2f, 0.2f, true);
			bullet.AddComponent<BulletScript>();
			pb.Bullet = Prefab(bullet);
			var barricade = Obj("BarricadeGO", null, true, "Barricade");
			// A road-works zone: staying in it 1.7 s ends the run, so it is long.
			Box(barricade, 2, 1, 24, true);
			barricade.AddComponent<DestroyBaricadeGO>();
			road.BarricadeGO = Prefab(barricade);

			// Coin sets, put away until the road places them; one child marks the set's end.
			road.coinAsset = Enumerable.Range(0, 4).Select(i =>
			{
				// Each set holds five coins at z 0 to 4. The lane x is 1.3 + (i % 3 - 1): set 0 is
				// at 0.3, set 1 at 1.3, set 2 at 2.3, and set 3 wraps back to 0.3. The
				// CoinDeactive trigger sits at z 5.5, behind the last coin.
				var set = Obj("CoinSet" + i, null, false);
				for (int k = 0; k < 5; k++)
				{
					var coin = Obj("Coin", set, false, "Coin", 1.3f + (i % 3 - 1), 0.3f, k);
					Box(coin, 0.4f, 0.4f, 0.4f, true);
					// The rotation clip has no events, so it never sends a message.
					coin.AddComponent<Animation>().AddClip(new AnimationClip { length = 1f }, "cOINrOT");
					coin.AddComponent<CoinsScore>();
				}
				Box(Obj("CoinDeactive", set, false, "CoinDeactive", 1.3f, 0.3f, 5.5f), 0.2f, 0.2f, 0.2f, true);
				return set;
			}).ToArray();

			// Main menu
			var menu = click.MainMenuPanel = Obj("MainMenuPanel");
			var menuScript = menu.AddComponent<MainMenuBackHandleScript>();
			menuScript.clickManager = click;
			// GetThousandButton uses the thousand_btn sprite instead of the default button sprite.
			menuScript.GetThousandButton = Button("GetThousandButton", menu, "1000", true, "Label", "thousand_btn");
			Sprite("FbBlueColor", menuScript.GetThousandButton, "fb_blue_icon");
			menuScript.RateThisAppHUD = Obj("RateThisAppHUD", menu, false);
			menuScript.RateThisAppHUD.AddComponent<RateThisAppScript>();
			var left = menu.AddComponent<MenuLeftBtnAnimScript>();
			left.playBtn = Button("PlayButton", menu, "Play");
			left.shareBtn = Button("ShareButton", menu, "Share");
			left.moreappBtn = Button("MoreAppButton", menu, "More Apps");
			// Garage, Store and Leaderboard start hidden. Play, Share, More Apps and Settings
			// start visible.
			left.garageBtn = Button("GarageButton", menu, "Garage", false);
			var right = menu.AddComponent<MenuRightBtnAnimScript>();
			right.SettingButton = Button("SettingButton", menu, "Settings");
			right.StoreButton = Button("StoreButton", menu, "Store", false);
			right.LeaderBoardButton = Button("LeaderBoardButton", menu, "Leaderboard", false);
			// The buttons' animation, played when the menu shows: its events reveal them.
			var menuClip = new AnimationClip { name = "MenuButtonsAnim", length = 1.5f };
			var events = new[] { "FirstAnim", "SecondAnim", "ThirdAnim" };
			// Events fire at 0.5, 1.0 and 1.5 seconds. The clip is 1.5 long, so the last event is
			// sent in the frame that ends the clip, because Sample sends every remaining event at
			// the end. Each event is sent by SendMessage to the menu object, where both button
			// scripts live.
			for (int i = 0; i < events.Length; i++) menuClip.AddEvent(new AnimationEvent { functionName = events[i], time = 0.5f * (i + 1) });
			var menuAnim = menu.AddComponent<Animation>();
			menuAnim.AddClip(menuClip, menuClip.name);
			// With this default clip, Animation.OnEnable plays the clip whenever the menu becomes
			// active, because playAutomatically defaults to true.
			menuAnim.clip = menuClip;

			// Play
			var play = click.PlayPanel = Obj("PlayPanel", null, false);
			var playScript = play.AddComponent<GamePlayBackHandleScript>();
			playScript.ClickManagerRef = click;
			playScript.MainMenuHUD = menu;
			score.ScoreLabel = Label("ScoreLabel", play, "0", false);
			score.CoinLabel = Label("CoinLabel", play, "0", false);
			// One label shows the bullet count for both the player script and the play panel.
			playScript.BulletCount = pb.BulletCountInGame = Label("BulletCount", play, "0", false);
			playScript.PauseButton = Button("PauseButton", play, "Pause", false);

			var countDown = click.CountDownWindow = Obj("CountDownWindow", null, false);
			var countScript = countDown.AddComponent<CountDownScript>();
			countScript.ClickManagerRef = click;
			countScript.AudiomanagerScriptRef = audioManager;
			countScript.PauseButton = playScript.PauseButton;
			var steps = new[] { "3", "2", "1", "Go" };
			var finish = new[] { "ActivateLabelTwo", "ActivateLabelThree", "ActivateLabelGo", "DeactiveObject" };
			var tweens = Enumerable.Range(0, 4).Select(i =>
			{
				// Each countdown label's tween reports to the countdown object. Finishing "3"
				// calls ActivateLabelTwo, "2" calls ActivateLabelThree, "1" calls ActivateLabelGo,
				// and "Go" calls DeactiveObject. With the default duration of 1, each tween
				// finishes about one second of frame time after it starts.
				var tween = Label("Label" + steps[i], countDown, steps[i], false).gameObject.AddComponent<TweenPosition>();
				tween.eventReceiver = countDown;
				tween.callWhenFinished = finish[i];
				return tween;
			}).ToArray();
			// OneLabelTweener gets tweens[0], which is the tween of the label showing "3".
			countScript.OneLabelTweener = tweens[0];
			countScript.TwoLabelTweener = tweens[1];
			countScript.ThreeLabelTweener = tweens[2];
			countScript.GoLabelTweener = tweens[3];

			var pause = click.GamePausePannel = Obj("GamePausePannel", null, false);
			var pauseScript = pause.AddComponent<GamepauseBackHanldeScript>();
			pauseScript.MainMenuHUD = menu;
			// The host is told to tween this HUD, which starts at local (-139, 310, 0) inside the
			// pause panel.
			var pauseHUD = click.TweenGameObjectOnPauseHUD = Obj("PauseHUD", pause, false, "Untagged", -139f, 310f, 0f);
			pauseScript.soundBtn = Button("SoundButton", pauseHUD, "Sound", false);
			Button("ResumeButton", pauseHUD, "Resume", false);
			Button("HomeButton", pauseHUD, "Home", false);
			Button("RestartButton", pauseHUD, "Restart", false);

			click.MagnetProgressbar = Obj("MagnetProgressbar", null, false);
			// A UISlider starts at 1, unlike the shop bars below, which are set to 0.
			click.MagnetProgressbar.AddComponent<UISlider>();
			click.ShieldProgressbar = Obj("ShieldProgressbar", null, false);
			click.ShieldProgressbar.AddComponent<UISlider>();

			// Game over, with the leaderboard's first label set
			var over = click.GameOverPannel = Obj("GameOverPannel", null, false);
			// The game-over panel and the leaderboard both contain children named Loading,
			// EnterYourNameHUD, SubmitButton, GlobalLeaderBoardHUD and HomeButton. Program.Find
			// only tells them apart when given a path such as "LeaderBoardHUD/EnterYourNameHUD".
			var overScript = over.AddComponent<GameOverScript>();
			overScript.clickManager = click;
			overScript.scoreHandler = score;
			overScript.MainMenuHUD = menu;
			click.GameOverCoinLabel = Label("CoinsLabel", over, "0", false);
			click.GameOverDistanceLabel = Label("DistanceLabel", over, "0", false);
			overScript.newRecordLabel = Label("NewRecordLabel", over, "New Record!", false).gameObject;
			overScript.loadingSprite = Sprite("Loading", over, "loading", false);
			overScript.connectionFailure = Label("GameOverConnectionFailure", null, "Connection failure", false).gameObject;
			overScript.EnterYourNameHUD = Obj("EnterYourNameHUD", over, false);
			overScript.yourname = Label("YourNameLabel", overScript.EnterYourNameHUD, "Player Name", false);
			Button("SubmitButton", overScript.EnterYourNameHUD, "Submit", false);
			overScript.GlobalLeaderBoardHUD = Obj("GlobalLeaderBoardHUD", over, false);
			var overRows = Rows(overScript.GlobalLeaderBoardHUD);
			Button("HomeButton", over, "Home", false);
			Button("RestartButton", over, "Restart", false);

			// The leaderboard from the menu, with the second label set
			var board = click.LeaderBoardHUD = Obj("LeaderBoardHUD", null, false);
			var boardScript = board.AddComponent<GetSetHighscoreScript>();
			boardScript.scoreHandler = score;
			boardScript.clickManager = click;
			boardScript.loadingSpriteNew = Sprite("Loading", board, "loading", false);
			boardScript.connectionFailure = Label("LeaderBoardConnectionFailure", null, "Connection failure", false).gameObject;
			boardScript.EnterYourNameHUD = Obj("EnterYourNameHUD", board, false);
			boardScript.playerName = Label("PlayerNameLabel", boardScript.EnterYourNameHUD, "Player Name", false);
			Button("SubmitButton", boardScript.EnterYourNameHUD, "Submit", false);
			boardScript.GlobalLeaderBoardHUD = Obj("GlobalLeaderBoardHUD", board, false);
			var boardRows = Rows(boardScript.GlobalLeaderBoardHUD);
			Button("HomeButton", board, "Home", false);

			var global = Obj("GlobalHighScore").AddComponent<GlobalHighScoreDataScript>();
			// One score-data script serves both panels. The plain label arrays are the game-over
			// rows, and the arrays ending in 1 are the menu leaderboard's rows.
			overScript.globalHighScoreDataScript = boardScript.globalHighScoreDataScript = global;
			global.rankLabels = overRows[0]; global.nameLabels = overRows[1]; global.scoreLabels = overRows[2];
			global.rankLabels1 = boardRows[0]; global.nameLabels1 = boardRows[1]; global.scoreLabels1 = boardRows[2];
			// These are the same Loading sprite objects the two panel scripts hold, not new ones.
			global.loadingSprite = overScript.loadingSprite;
			global.loadingSpriteNew = boardScript.loadingSpriteNew;

			// Shop, with the earn-coins panel
			var shop = click.ShopMenu = Obj("ShopMenu", null, false);
			var shopScript = shop.AddComponent<ShopPanel_Script>();
			shopScript.MainMenuHUD = shopScript.MainMenuPannel = menu;
			shopScript.VirtualStoreRef = store;
			shopScript.TopTextLabel = Label("TopText", shop, "Boost", false);
			// The shop and the earn-coins panel write to this one TotalCoins label.
			shopScript.TotalUserCoins = Label("TotalCoins", shop, "0", false);
			shopScript.StoreGridObjectPannel = Obj("StoreGridPanel", shop, false);
			shopScript.StoreGrid = Obj("StoreGrid", shopScript.StoreGridObjectPannel, false);
			shopScript.StoreGrid.AddComponent<SpringPosition>();
			var boost = shopScript.BoostPanel = Obj("BoostPanel", shopScript.StoreGrid, false);
			shopScript._progressbarMagnet = Obj("MagnetBar", boost, false);
			// Both boost bars start empty, because a new UISlider would otherwise show 1.
			shopScript._progressbarMagnet.AddComponent<UISlider>().sliderValue = 0;
			shopScript.MagnetScoreLabel = Label("MagnetPrice", boost, "500", false);
			Button("BuyMagnet", boost, "Buy", false);
			shopScript._progressbarShield = Obj("ShieldBar", boost, false);
			shopScript._progressbarShield.AddComponent<UISlider>().sliderValue = 0;
			shopScript.ShieldScoreLabel = Label("ShieldPrice", boost, "500", false);
			Button("BuyShield", boost, "Buy", false);
			shopScript.BulletScoreLabel = Label("BulletPrice", boost, "100", false);
			Button("BuyBullets", boost, "Buy", false);
			var earn = shopScript.EarnCoin = Obj("EarnCoinPanel", shop, false);
			var earnScript = earn.AddComponent<EarnCoinScript>();
			earnScript.FaceBookButton = Button("FaceBookButton", earn, "LIKE", false, "Label", "Like_Enable");
			earnScript.TotalCoinsLabel = shopScript.TotalUserCoins;
			// Each tab button's label text is its own object name.
			foreach (var tab in new[] { "BoostTab", "EarnCoinsTab", "StoreTab", "HomeButton" }) Button(tab, shop, tab, false);

			// Garage: the red car is owned, the others are bought
			var garage = click.GaragePanel = Obj("GaragePanel", null, false);
			var garageScript = garage.AddComponent<DetectCentralObject>();
			garageScript.clickManager = click;
			garageScript.MainMenuHUD = menu;
			garageScript.TotalCoinLabel = Label("TotalCoins", garage, "0", false);
			garageScript.GarageSwipeTutorialHUD = Obj("GarageSwipeTutorialHUD", garage, false);
			// The red car row has no price or buy button, since that car is owned. Yellow and blue
			// cost 7000. The scooter costs 10000 and has no selection check sprite.
			var red = Obj("RedCarRow", garage, false);
			garageScript.RedCarSelectedImage = Sprite("Check", red, "uncheck", false).GetComponent<UISprite>();
			Button("SelectButton", red, "select", false);
			var yellow = Obj("YellowCarRow", garage, false);
			garageScript.YellowCarSelectedImage = Sprite("Check", yellow, "uncheck", false).GetComponent<UISprite>();
			garageScript.YellowCarCoinLabel = Label("Price", yellow, "7000", false);
			garageScript.YellowCarCoinImg = Sprite("CoinImg", yellow, "coin", false);
			garageScript.YellowCarBuyButton = Button("BuyButton", yellow, "buy", false);
			var blue = Obj("BlueCarRow", garage, false);
			garageScript.BlueCarSelectedImage = Sprite("Check", blue, "uncheck", false).GetComponent<UISprite>();
			garageScript.BlueCarCoinLabel = Label("Price", blue, "7000", false);
			garageScript.BlueCarCoinImg = Sprite("CoinImg", blue, "coin", false);
			garageScript.BlueCarBuyButton = Button("BuyButton", blue, "buy", false);
			var scooter = Obj("ScooterRow", garage, false);
			garageScript.ScooterCoinLabel = Label("Price", scooter, "10000", false);
			garageScript.ScooterCoinImg = Sprite("CoinImg", scooter, "coin", false);
			garageScript.ScooterBuyButton = Button("BuyButton", scooter, "buy", false, "Label", "buy");
			Button("HomeButton", garage, "Home", false);

			// Settings
			var setting = click.SettingPanel = Obj("SettingPanel", null, false);
			var settingScript = setting.AddComponent<SettingHUD>();
			settingScript.MainMenuHUD = menu;
			settingScript.AudiomanagerScriptRef = audioManager;
			// The label children are named Sound_Label and Vibrate_Label, not Label, so a path
			// such as "SettingPanel/SoundButton/Sound_Label" reaches them.
			settingScript.soundBtn = Button("SoundButton", setting, "Sound On", false, "Sound_Label");
			settingScript.vibrateBtn = Button("VibrateButton", setting, "Vibration On", false, "Vibrate_Label");
			settingScript.privacyBtn = Button("PrivacyButton", setting, "Privacy", false);
			Button("HomeButton", setting, "Home", false);

			// An empty, inactive panel, held only by the click manager.
			click.HighScoreFacebookPanel = Obj("HighScoreFacebookPanel", null, false);
		}
	}
}
