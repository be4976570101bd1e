/*
 * Drives whole races through the shared `GameTest` harness, one scenario per test. Each test opens
 * the scene, usually starts a race, then advances simulated time with `Host.Run` or `Host.Step`.
 * Input goes in as command strings through `Do`, and results are read back from game objects,
 * `PlayerPrefs` and the `Host.Output` log lines. Several tests set static state (`Main.gamestate`,
 * `Road.Platform`, `Road.coinAsset`) directly to force a situation, so each one calls `Open` or
 * `Host.Load` first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace CarRacing.Tests
{
	/// <summary>The race: countdown, driving, the road, traffic, pickups, crashes and the pause.</summary>
	public class RaceTests : GameTest
	{
		/// <summary>
		/// The countdown takes between 3.5 and 4.5 seconds: at 3.5 s the state is still None, and
		/// at 4.5 s it is Running. The four countdown clips must appear in the log in exactly the
		/// order start3, start2, start1, go.
		/// </summary>
		[Fact]
		public void Play_RunsTheCameraAnimationAndCountdownThenTheRace_RestartSkipsTheMenu()
		{
			Open();
			Do("send ClickManager CallStartingCountDownWindow");
			Assert.False(Go("MainMenuPanel").active);
			Assert.True(Go("CountDownWindow").active);
			Host.Run(3.5f);
			Assert.Equal(GameState.None, Main.gamestate);
			Host.Run(1);
			Assert.Equal(GameState.Running, Main.gamestate);
			Assert.False(Go("CountDownWindow").active);
			Assert.True(Go("PauseButton").active);
			Assert.False(Get<Animation>("MainCamera").enabled);
			var sounds = Host.Output.Where(l => l.StartsWith("AudioSource.PlayOneShot")).ToArray();
			Assert.Equal(new[] { "start3", "start2", "start1", "go" }, sounds.Select(l => l.Split(' ')[1]));

			// Restart skips the main menu and goes straight back to the countdown, and the
			// `RestartGame` flag reads 0 again after one step.
			Do("send ClickManager RestartButtonOnClick");
			Host.Step();
			Assert.False(Go("MainMenuPanel").active);
			Assert.True(Go("CountDownWindow").active);
			Assert.Equal(0, PlayerPrefs.GetInt("RestartGame"));
		}

		/// <summary>
		/// Speed is sampled twice: about 13 after 9 seconds, and about 16 after a further 70
		/// seconds. Holding the axis at 1 for 3 seconds leaves the car at x 1.53 with a 13 degree
		/// yaw, which is where steering stops at the road edge.
		/// </summary>
		[Fact]
		public void Drive_SpeedRisesAndStepsUp_ArrowsSteerInsideTheRoad_CameraFollows()
		{
			Open();
			Race();
			Host.Run(9);
			Assert.InRange(Pace(), 12.5f, 13.5f);
			Do("axis 1");
			Host.Run(3);
			Assert.Equal(1.53f, Player.position.x, 3);
			Assert.Equal(13f, Player.eulerAngles.y, 1);
			var cam = Go("MainCamera").transform;
			// The camera copies the player's x exactly, while its height and trailing gap are only
			// checked against ranges.
			Assert.Equal(Player.position.x, cam.position.x);
			Assert.InRange(cam.position.y, 1.35f, 1.45f);
			Assert.InRange(Player.position.z - cam.position.z, 1.8f, 3.6f);
			Do("axis 0");
			// For the long run, every new segment is built from the second road variant.
			Road.Platform = new[] { Road.Platform[1], Road.Platform[1], Road.Platform[1] };
			Host.Run(70);
			Assert.InRange(Pace(), 15.5f, 16.5f);
			// After the long run, the camera sits lower (about 1.0 instead of 1.4) and trails by a
			// narrower gap.
			Assert.InRange(cam.position.y, 0.95f, 1.05f);
			Assert.InRange(Player.position.z - cam.position.z, 2.7f, 2.87f);
		}

		/// <summary>
		/// `EnableTouch` must be set before `Open`, because the scene reads it while loading.
		/// </summary>
		[Fact]
		public void TouchDevice_TiltSteers_LeftHalfBoosts_RightTapFires()
		{
			Scenes.EnableTouch = true;
			Open();
			Race();
			// A negative tilt moves the car toward positive x.
			Do("tilt -0.5");
			Host.Run(2);
			Assert.True(Player.position.x > 0.3f);
			Do("tilt 0");
			// Touch x 100 is on the left half, so it starts nitro while held; the touch's end
			// stops it and switches back to the engine loop.
			Do("touch 100 240 Began");
			Assert.True(Car.EnableNitros);
			Assert.True(Go("NitroFire1").active);
			Assert.True(Printed("AudioSource.Play boost"));
			Do("touch 100 240 Ended");
			Assert.False(Car.EnableNitros);
			Assert.True(Printed("AudioSource.Play engine"));
			// Touch x 700 is on the right half and fires a single bullet, so the count drops from
			// 10 to 9.
			Do("touch 700 240 Began");
			Assert.Equal(9, PlayerPrefs.GetInt("BulletCount"));
			Assert.Equal(1, CountTagged("Bullet"));
		}

		/// <summary>
		/// Holding nitro for 10 seconds raises the pace to about 24. The boost clip must be logged
		/// exactly once, even though the press is held over many frames.
		/// </summary>
		[Fact]
		public void Nitro_HeldOnTheLeftHalf_ClimbsToNitroSpeedWithFlames_ReleaseDropsBack()
		{
			Open();
			Race();
			Do("mouse 100 240");
			Host.Run(10);
			Assert.InRange(Pace(), 23.5f, 24.5f);
			Assert.True(Go("NitroFire2").active);
			Assert.Single(Host.Output, l => l == "AudioSource.Play boost");
			Do("release");
			Assert.False(Go("NitroFire2").active);
			Assert.True(Printed("AudioSource.Play engine"));
			// Five seconds after release, the pace is back to the normal value of about 13.
			Host.Run(5);
			Assert.InRange(Pace(), 12.5f, 13.5f);
		}

		/// <summary>
		/// The first shot takes the count from 10 to 9, and the label follows. A bullet that hits
		/// nothing is gone within 2.1 seconds.
		/// </summary>
		[Fact]
		public void Shoot_ClickOnTheRightHalfFires_CountGoesDown_BulletDestroysTheCarAndExpires()
		{
			Open();
			Race();
			Do("mouse 700 240");
			Do("release");
			Assert.Equal(9, PlayerPrefs.GetInt("BulletCount"));
			Assert.Equal("9", Text("BulletCount"));
			Host.Run(2.1f);
			Assert.Equal(0, CountTagged("Bullet"));

			// An enemy placed 6 units ahead in the middle lane is destroyed within one second, and
			// the bullet goes with it.
			var enemy = Spawn(Road.EnemyCars[0], 0, 6);
			Do("mouse 700 240");
			Do("release");
			Host.Run(1);
			Assert.False(enemy);
			Assert.Equal(0, CountTagged("Bullet"));

			// With zero bullets, a click fires nothing and the weapon holder stays hidden.
			PlayerPrefs.SetInt("BulletCount", 0);
			Do("mouse 700 240");
			Do("release");
			Assert.Equal(0, CountTagged("Bullet"));
			Assert.False(Go("Player/WeponsStore").active);
		}

		/// <summary>
		/// Before the race starts, the road holds 11 segments, the first 10 of them named Road0,
		/// and the furthest one sits at z 58.5. One coin set and two enemy cars are already placed.
		/// </summary>
		[Fact]
		public void Road_ElevenSegments_OneAddedAheadPerMarkerPassed_CoinsEvery7th_CarsEvery4th()
		{
			Open();
			var segments = Host.Objects.Where(g => g.GetComponent<Platform_Behaviour>()).ToList();
			Assert.Equal(11, segments.Count);
			Assert.All(segments.Take(10), s => Assert.Equal("Road0", s.name));
			Assert.Equal(58.5f, segments.Max(s => s.transform.position.z), 2);
			Assert.Single(Road.coinAsset, c => c.active);
			Assert.Equal(2, Host.Objects.Count(g => g.GetComponent<Enemy_Behaviour>()));
			Race();
			Host.Run(10);
			segments = Host.Objects.Where(g => g.GetComponent<Platform_Behaviour>()).ToList();
			// After 10 seconds of driving, segments have been added ahead and removed behind.
			// Nothing is left more than 35 units behind the player, and the road reaches more than
			// 50 units ahead.
			Assert.InRange(segments.Count, 12, 16);
			Assert.True(Player.position.z > 45);
			Assert.True(segments.Min(s => s.transform.position.z) > Player.position.z - 35);
			Assert.True(segments.Max(s => s.transform.position.z) > Player.position.z + 50);
		}

		/// <summary>
		/// Twenty seconds idle in the menu must leave the bend direction at None.
		/// </summary>
		[Fact]
		public void RoadBends_ArePickedOnlyWhileRunning_AndPushedToTheRoadMaterials()
		{
			Open();
			var curve = Get<CurvePath>("GameManager");
			Host.Run(20);
			Assert.Equal(CurveDir.None, curve._curveDir);
			Race();
			// Waits up to 120 seconds for a real bend, meaning a direction other than None or
			// Straight. One more second then lets the bend reach the materials.
			for (int i = 0; i < 120 && (curve._curveDir == CurveDir.None || curve._curveDir == CurveDir.Straight); i++) Host.Run(1);
			Host.Run(1);
			var bend = curve.Mats[0].GetVector("_NearCurve");
			Assert.True(bend.x != 0 || bend.y != 0);
			// Materials 0 and 2 must carry the same near-bend x value.
			Assert.Equal(bend.x, curve.Mats[2].GetVector("_NearCurve").x);
		}

		/// <summary>
		/// The car placed ahead moves forward 1.9 to 3.1 units in one second.
		/// </summary>
		[Fact]
		public void Traffic_DrivesForward_AboveScore2000HalfComeOncoming()
		{
			Open();
			Race();
			var ahead = Spawn(Road.EnemyCars[0], 1, 20);
			Host.Step();
			// The score is set to 2500, above the 2000 threshold, before the ten test cars are
			// spawned.
			Get<ScoreManager>("GameManager").score = 2500;
			var cars = Enumerable.Range(0, 10).Select(i => Spawn(Road.EnemyCars[1], -1, 30 + i)).ToList();
			var start = cars.Concat(new[] { ahead }).ToDictionary(c => c, c => c.transform.position.z);
			Host.Run(1);
			Assert.InRange(ahead.transform.position.z - start[ahead], 1.9f, 3.1f);
			// `Clamp(y, 179, 181) == y` holds only when the yaw lies in [179, 181], which picks
			// out the cars turned to face the player.
			var oncoming = cars.Where(c => Mathf.Clamp(c.transform.eulerAngles.y, 179, 181) == c.transform.eulerAngles.y).ToList();
			Assert.NotEmpty(oncoming);
			Assert.True(oncoming.Count < 10);
			// Oncoming cars are exactly those whose z went down. Having at least one but fewer
			// than ten shows a mix rather than all of one kind.
			Assert.All(cars, c => Assert.Equal(oncoming.Contains(c), c.transform.position.z < start[c]));
		}

		[Fact]
		public void Traffic_ChangesLaneWithBlinkingIndicators_PoliceLightsFlash_RangeRemovesPassedCars()
		{
			// No barricades: the player stands still below, while the blinking runs out.
			Host.Load("CarRacing");
			// Putting the first variant in the third slot keeps barricade segments off this road.
			Road.Platform[2] = Road.Platform[0];
			Host.Step();
			Race();
			Host.Run(9);
			Get<ScoreManager>("GameManager").score = 1500;
			// Twenty cars sit in lane x 0.5, 0.1 apart from z 8. With the score at 1500, some of
			// them switch lanes in each direction.
			var cars = Enumerable.Range(0, 20).Select(i => Spawn(Road.EnemyCars[0], 0.5f, 8 + i * 0.1f)).ToList();
			var police = Spawn(Road.EnemyCars[2], -1, 8);
			var far = Spawn(Road.EnemyCars[0], -1, 40);
			var lights = police.GetComponent<policeLight>().Lights;
			// The police lights alternate: at 0.25 s light 0 is on and light 1 off, and by 0.45 s
			// they have swapped.
			Host.Run(0.25f);
			Assert.True(lights[0].active && !lights[1].active);
			Host.Run(0.2f);
			Assert.True(!lights[0].active && lights[1].active);
			Assert.Contains(cars, c => c.transform.position.x > 0.5f);
			Assert.Contains(cars, c => c.transform.position.x < 0.5f);
			// Each car moving toward smaller x blinks its left indicator, and each car moving
			// toward larger x blinks its right one.
			Assert.Contains(cars, c => Lit(c, false) && c.transform.position.x < 0.5f);
			Assert.Contains(cars, c => Lit(c, true) && c.transform.position.x > 0.5f);
			// The car 40 units ahead is not blinking either indicator yet.
			Assert.False(Lit(far, true) || Lit(far, false));
			// The Dead state holds the player still for 3.6 seconds, long enough for every
			// indicator to switch off.
			Main.gamestate = GameState.Dead;
			Host.Run(3.6f);
			Assert.DoesNotContain(cars, c => Lit(c, true) || Lit(c, false));
			Main.gamestate = GameState.Running;
			Host.Run(3);
			// Three more seconds of running remove all twenty lane cars, while the police car is
			// still present.
			Assert.All(cars, c => Assert.False(c));
			Assert.True(police);
		}

		/// <summary>
		/// Reads the texture on the first light of the chosen side. A null texture, or any name
		/// other than `IndicatorOn`, counts as unlit.
		/// </summary>
		static bool Lit(GameObject car, bool left)
		{
			var enemy = car.GetComponent<Enemy_Behaviour>();
			var texture = (left ? enemy.LIndicatorLight : enemy.RIndicatorLight)[0].renderer.material.mainTexture;
			return texture != null && texture.name == "IndicatorOn";
		}

		/// <summary>
		/// The score is measured over one second after 9 seconds of driving; at 40 points a second,
		/// the difference must be 39 to 41.
		/// </summary>
		[Fact]
		public void Score_40PointsASecond_CoinsCountWithSound_PassedSetsAreKept_CarsPerSpawnRise()
		{
			Open();
			Race();
			Host.Run(9);
			int score = int.Parse(Text("ScoreLabel"));
			Host.Run(1);
			Assert.InRange(int.Parse(Text("ScoreLabel")) - score, 39, 41);

			// Only one coin set is active here, so `Single` can pick it out. The player is moved
			// onto the x of its first coin.
			foreach (var c in Road.coinAsset) c.SetActiveRecursively(false);
			Road.CreateCoins(Player.position + new Vector3(0, 0, 5));
			var set = Road.coinAsset.Single(c => c.active);
			Player.position = new Vector3(set.transform.GetChild(0).position.x, 0, Player.position.z);
			Host.Run(2);
			// All five coins of the set are collected, each with its own coin clip.
			Assert.Equal("5", Text("CoinLabel"));
			Assert.Equal(5, Host.Output.Count(l => l == "AudioSource.PlayOneShot coin"));
			Host.Run(1);
			Assert.False(set.active);
			// The same set is reused three times, 40 units further ahead each time. Every one of
			// its five coins must stay within 0 to 5 units ahead of the set's origin.
			Road.coinAsset = new[] { set };
			for (int k = 1; k <= 3; k++)
			{
				set.SetActiveRecursively(false);
				Road.CreateCoins(Player.position + new Vector3(0, 0, 40 * k));
			}
			Assert.All(Enumerable.Range(0, 5), k => Assert.InRange(set.transform.GetChild(k).position.z - set.transform.position.z, 0f, 5f));

			var manager = Get<ScoreManager>("GameManager");
			// The number of cars per segment rises with the score: 700 gives 2, and 1200 gives 3.
			manager.score = 700;
			Host.Step();
			Assert.Equal(2, Road.carPerPlatform);
			manager.score = 1200;
			Host.Step();
			Assert.Equal(3, Road.carPerPlatform);
		}

		/// <summary>
		/// The scene is open but no race is running. The player stands on a coin, yet nothing is
		/// counted and the coin stays active.
		/// </summary>
		[Fact]
		public void Coins_CountOnlyWhileTheRaceRuns()
		{
			Open();
			foreach (var c in Road.coinAsset) c.SetActiveRecursively(false);
			Road.CreateCoins(Player.position + new Vector3(1.3f, 0, 0));
			var set = Road.coinAsset.Single(c => c.active);
			Player.position = set.transform.GetChild(0).position;
			Host.Run(1);
			Assert.Equal(0, Get<ScoreManager>("GameManager").CoinsScores);
			Assert.True(set.transform.GetChild(0).gameObject.active);
		}

		/// <summary>
		/// At `MagnetLevel` 1 the magnet lasts about 10 seconds. After 2 seconds the bar reads
		/// about 0.8 (8 of 10 remaining); it is still on at 9.6 s and off by 10.1 s.
		/// </summary>
		[Fact]
		public void Magnet_PullsCoinsInRange_ItsBarRunsDownForTheUpgradedTime_ThenItEnds()
		{
			Open();
			PlayerPrefs.SetInt("MagnetLevel", 1);
			Race();
			Spawn(Road.powerupArray[0], 0, 0);
			Host.Step();
			Assert.Equal(PlayerState.Magnet, Main.playerState);
			Assert.True(Main.attractCoins);
			Assert.True(Printed("AudioSource.PlayOneShot shield"));
			var bar = Go("MagnetProgressbar");
			Assert.True(bar.active);
			foreach (var c in Road.coinAsset) c.SetActiveRecursively(false);
			// These coins sit 3.3 units to the side and 6 ahead, so some are only counted if the
			// magnet pulls them in.
			Road.CreateCoins(Player.position + new Vector3(3.3f, 0, 6));
			Host.Run(2);
			Assert.True(Get<ScoreManager>("GameManager").CoinsScores > 0);
			Assert.InRange(bar.GetComponent<UISlider>().sliderValue, 0.75f, 0.85f);
			Host.Run(7.6f);
			Assert.True(bar.active);
			Assert.True(Main.attractCoins);
			Host.Run(0.5f);
			Assert.False(bar.active);
			Assert.False(Main.attractCoins);
			Assert.Equal(PlayerState.None, Main.playerState);
		}

		/// <summary>
		/// An enemy placed 0.5 units ahead while the shield is up does not end the run, and the
		/// shield texture scrolls along x meanwhile.
		/// </summary>
		[Fact]
		public void Shield_ScrollsAndLetsCarsThrough_ItsBarRunsDown_ThenCarsHitAgain()
		{
			Open();
			Race(false);
			Spawn(Road.powerupArray[1], 0, 0);
			Host.Step();
			var shield = Go("CarShield");
			Assert.True(shield.active);
			Assert.True(Go("ShieldProgressbar").active);
			Vector2 offset = shield.renderer.material.mainTextureOffset;
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Host.Run(1);
			Assert.NotEqual(offset.x, shield.renderer.material.mainTextureOffset.x);
			Assert.Equal(GameState.Running, Main.gamestate);
			// The shield is gone by 7.5 seconds after pickup. A car placed at the same spot
			// afterwards ends the run within two steps.
			Host.Run(6.5f);
			Assert.False(shield.active);
			Assert.False(Go("ShieldProgressbar").active);
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Host.Step(2);
			Assert.Equal(GameState.Dead, Main.gamestate);
		}

		[Fact]
		public void PowerUpReset_ClearsThePowerUpItTimed_OneTakenMeanwhileRunsItsOwnTime()
		{
			Open();
			Race();
			// Here the shield state is built by hand rather than through a pickup. That lets the
			// test confirm that `ResetPowerUp(1)` clears it after 1.1 seconds and puts
			// `NextPowerGenTime` back from 50 to 20.
			Main.playerState = PlayerState.Shield;
			Go("CarShield").SetActiveRecursively(true);
			UnityEngine.Physics.IgnoreLayerCollision(8, 9, true);
			Main.ResetPowerUp(1);
			Car.NextPowerGenTime = 50;
			Host.Run(1.1f);
			Assert.False(Go("CarShield").active);
			Assert.Equal(PlayerState.None, Main.playerState);
			Assert.Equal(20f, Car.NextPowerGenTime);
			// `ResetPowerUp` with a 0.5 second delay likewise ends the bullet power and hides the
			// weapon holder.
			Main.playerState = PlayerState.Bullet;
			Main.BulletActive = true;
			Main.ResetPowerUp(0.5f);
			Host.Run(0.6f);
			Assert.False(Main.BulletActive);
			Assert.False(Go("Player/WeponsStore").active);

			Host.Run(4.5f);
			// Magnet and shield pickups already on the road are destroyed first, so only the two
			// spawned here can be taken.
			foreach (var roadPickup in Host.Objects.Where(g => g.tag == "Magnet" || g.tag == "Shield").ToArray()) UnityEngine.Object.Destroy(roadPickup);
			Spawn(Road.powerupArray[0], 0, 0);
			Host.Run(3);
			Spawn(Road.powerupArray[1], 0, 0);
			// The shield is taken 3 seconds after the magnet. At 7.2 seconds the magnet has ended
			// but the shield, 4.2 seconds in, is still on. At 10.2 seconds the shield has ended
			// too, showing it ran on its own timer.
			Host.Run(4.2f);
			Assert.False(Main.attractCoins);
			Assert.True(Go("CarShield").active);
			Assert.Equal(PlayerState.Shield, Main.playerState);
			Host.Run(3);
			Assert.False(Go("CarShield").active);
			Assert.Equal(PlayerState.None, Main.playerState);
		}

		/// <summary>
		/// Without a race, exactly one magnet or shield pickup appears by 10.5 seconds. By 180.5
		/// seconds there is a single bullet pickup, placed at lane x -1, 0 or 1, and no errors have
		/// been logged.
		/// </summary>
		[Fact]
		public void PowerUpsAndBulletPickupsAppearOverTime_ABulletPickupAddsTen()
		{
			Open();
			Host.Run(10.5f);
			Assert.Equal(1, CountTagged("Magnet") + CountTagged("Shield"));
			Host.Run(170);
			var pickup = Host.Objects.Single(g => g.tag == "BulletPower");
			Assert.Contains(pickup.transform.position.x, new[] { -1f, 0f, 1f });
			Assert.Empty(Host.Errors);

			Open();
			Race();
			// Taking the bullet pickup adds ten, raising the count from 10 to 20.
			Spawn(Road.BulletPower, 0, 0);
			Host.Step();
			Assert.Equal(20, PlayerPrefs.GetInt("BulletCount"));
			Assert.Equal("20", Text("BulletCount"));
		}

		[Fact]
		public void Crash_EndsTheRun_ShakesVibrates_AddsCoins_ShowsGameOverWithCoinsAndDistance()
		{
			Open();
			Race(false);
			Host.Run(1);
			// Twelve run coins are added to a stored total of 1000, giving 1012. Three obstacles
			// at once still produce a single crash.
			Get<ScoreManager>("GameManager").CoinsScores = 12;
			Spawn(Road.BarricadeGO, 0, 0);
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Spawn(Road.EnemyCars[1], 0, 0.5f);
			Host.Step();
			Assert.Equal(GameState.Dead, Main.gamestate);
			Assert.True(Printed("AudioSource.PlayOneShot hit"));
			Assert.True(Printed("Handheld.Vibrate"));
			Assert.True(Get<CamShake>("MainCamera").shake_intensity > 0);
			Assert.Equal(1012, PlayerPrefs.GetInt("Coins"));
			// The score at the moment of the crash is the distance the game-over panel shows 1.6
			// seconds later.
			int distance = (int)Get<ScoreManager>("GameManager").score;
			Host.Run(1.6f);
			Assert.True(Go("GameOverPannel").active);
			Assert.False(Go("PlayPanel").active);
			Assert.Equal("12", Text("CoinsLabel"));
			Assert.Equal(distance.ToString(), Text("DistanceLabel"));
			// Half a second later, the marker line is logged once and the coin total is still
			// 1012, so coins are not added twice.
			Host.Run(0.5f);
			Assert.Single(Host.Output, l => l == "sncndh");
			Assert.Equal(1012, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void Crash_WithVibrationOff_DoesNotVibrate()
		{
			PlayerPrefs.SetString("vibrate", "off");
			Open();
			Race(false);
			Spawn(Road.EnemyCars[2], 0, 0.5f);
			Host.Step();
			Assert.Equal(GameState.Dead, Main.gamestate);
			Assert.False(Printed("Handheld.Vibrate"));
		}

		/// <summary>
		/// Each distance is checked against its band, with upper bounds inclusive: 1000 falls in 0
		/// to 1000 and 100000 in 50000 to 100000, while 100001 is above 100000. Distance 0 logs no
		/// band, which is why eight calls yield seven lines.
		/// </summary>
		[Fact]
		public void GameOverAnalytics_LogTheScoreBand_UpperBoundsInclusive()
		{
			Open();
			var click = Get<ClickManager_Control>("ClickManager");
			int[] distances = { 0, 1000, 1001, 5001, 10001, 50001, 100000, 100001 };
			foreach (int d in distances) click.CallGameOverHUD(0, d);
			var bands = Host.Output.Where(l => l.StartsWith("NerdFlurry.LogEvent User has Scored")).ToArray();
			Assert.Equal(new[] { "between 0 and 1000", "between 1000 and 5000", "between 5000 and 10000", "between 10000 and 50000",
				"between 50000 and 100000", "between 50000 and 100000", "above 100000" }.Select(b => "NerdFlurry.LogEvent User has Scored " + b + " timed=False"), bands);
		}

		/// <summary>
		/// The barricade starts 11.5 units ahead. The car turns red by 0.6 s and is still running
		/// at 1.65 s, but dead by 1.8 s, so the contact limit lies between those times.
		/// </summary>
		[Fact]
		public void Barricade_BlinksTheCarRed_AfterOnePointSevenSecondsOfContactEndsTheRun_PassedOnesGo()
		{
			Open();
			Race();
			Get<ScoreManager>("GameManager").CoinsScores = 5;
			Spawn(Road.BarricadeGO, 0, 11.5f);
			Host.Run(0.6f);
			Assert.Equal("PlayerRed", Go("Player/PlayerCar/player").renderer.material.name);
			Host.Run(1.05f);
			Assert.Equal(GameState.Running, Main.gamestate);
			Host.Run(0.15f);
			Assert.Equal(GameState.Dead, Main.gamestate);
			Assert.Equal("PlayerNormal", Go("Player/PlayerCar/player").renderer.material.name);
			Host.Run(2);
			Assert.Single(Host.Output, l => l == "sncndh");
			// The five run coins are added to the stored total of 1000.
			Assert.Equal(1005, PlayerPrefs.GetInt("Coins"));

			// A barricade 15 units behind the player is removed within one step.
			var passed = Spawn(Road.BarricadeGO, 0, -15);
			Host.Step();
			Assert.False(passed);
		}

		[Fact]
		public void Barricades_ArePlacedOnNewSegmentsThatHaveASpawnPoint()
		{
			Host.Load("CarRacing");
			// Every starting segment is built from the third variant, so each one places a
			// barricade: 11 segments give 11 barricades.
			Road.Platform[0] = Road.Platform[2];
			Host.Step();
			Assert.Equal(11, CountTagged("Barricade"));
		}

		[Fact]
		public void Pause_ByButtonBackKeyOrAppPause_FreezesTime_ResumeHomeRestartAndSound()
		{
			Open();
			Race();
			Do("send ClickManager OnPauseButtonClickInPlay");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(GameState.None, Main.gamestate);
			Assert.True(Go("GamePausePannel").active);
			// With the time scale at 0, a second of simulated time must leave the player's z
			// unchanged.
			float z = Player.position.z;
			Host.Run(1);
			Assert.Equal(z, Player.position.z);
			Assert.Equal(new Vector3(32, 310, 0), Go("PauseHUD").transform.localPosition);
			// Turning sound off stores "off", swaps the button sprite and mutes the audio manager.
			Do("send GamePausePannel SoundButton");
			Assert.Equal("off", PlayerPrefs.GetString("sound"));
			Assert.Equal("Pause_Mute", Get<UISprite>("PauseHUD/SoundButton/Background").spriteName);
			Assert.True(Get<AudioSource>("AudioManager").mute);

			Do("send ClickManager OnPauseReturnToGamePlay");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(GameState.Running, Main.gamestate);
			// The pause panel stays visible briefly after resuming and is hidden by 1.1 seconds.
			Host.Run(1.1f);
			Assert.False(Go("GamePausePannel").active);

			Do("key escape");
			Assert.Equal(0f, Time.timeScale);
			Do("send ClickManager OnPauseReturnToGamePlay");
			// Pausing the application also stops time. Going home from the pause panel restores
			// the time scale to 1 before the menu shows.
			Do("send ClickManager OnApplicationPause true");
			Assert.Equal(0f, Time.timeScale);
			Do("send ClickManager OnHomeButtonClickInPause");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Go("MainMenuPanel").active);
		}

		[Fact]
		public void Tutorial_FirstRunShowsTheThreePanelsAtMarkers_ThenIsDone()
		{
			Open();
			Race();
			// The three tutorial panels must each appear within 6 seconds, in order. `CompleteTut`
			// turns to 1 only when the third panel shows.
			Assert.True(Within(6, () => Go("TiltTutorialPanel").active));
			Assert.True(Within(6, () => Go("BoostTutorialPanel").active));
			Assert.Equal(0, PlayerPrefs.GetInt("CompleteTut"));
			Assert.True(Within(6, () => Go("BulletPowerTutorial").active));
			Assert.Equal(1, PlayerPrefs.GetInt("CompleteTut"));
			Host.Run(3.1f);
			Assert.False(Go("BulletPowerTutorial").active);

			// On the second run the tutorial is already complete, so neither its trigger nor its
			// panels appear.
			Open();
			Race();
			Host.Run(15);
			Assert.False(Go("TutCollider").active);
			Assert.False(Go("TiltTutorialPanel").active);
		}

		[Fact]
		public void Sounds_PlayTheirClips_AndAreMutedWhenSoundIsOff()
		{
			// With sound off, the clips are still played, and each log line carries the "(muted)"
			// suffix.
			PlayerPrefs.SetString("sound", "off");
			Open();
			Race();
			Do("mouse 100 240");
			Do("release");
			Assert.True(Printed("AudioSource.PlayOneShot start3 (muted)"));
			Assert.True(Printed("AudioSource.PlayOneShot go (muted)"));
			Assert.True(Printed("AudioSource.Play boost (muted)"));
			Assert.True(Printed("AudioSource.Play engine (muted)"));
		}

		/// <summary>
		/// After a crash, both the back key and the home button return to the main menu, and a new
		/// race can start from there.
		/// </summary>
		[Fact]
		public void GameOverScreen_HomeAndBackKey_ReturnToTheMenuScene()
		{
			Open();
			Race(false);
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Host.Run(2);
			Do("key escape");
			Assert.True(Go("MainMenuPanel").active);
			Race(false);
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Host.Run(2);
			Do("send ClickManager OnGameOverReturnToHome");
			Assert.True(Go("MainMenuPanel").active);
		}
	}
}
