/*
 * Tests scripts that no object in the CarRacing scene carries, by building small scenes or adding
 * objects to the loaded one. Scene registers a build action under the name "Test", loads it and
 * runs one frame. Hosted puts one script on a new GameObject and sets its fields through the
 * optional action. Results are read through prefs, the printed log, materials and transforms.
 */
using System;
using UnityEngine;
using Xunit;

namespace CarRacing.Tests
{
	/// <summary>Scripts with no object in the CarRacing scene, each hosted on a GameObject as a scene would.</summary>
	public class NoPlaceTests : GameTest
	{
		static void Scene(Action build)
		{
			// The same name is registered again in each test. The build runs when the scene loads,
			// and one step runs its first frame.
			Host.Register("Test", build);
			Host.Load("Test");
			Host.Step();
		}

		static GameObject Hosted<T>(string name, Action<T> set = null) where T : MonoBehaviour, new()
		{
			var go = new GameObject(name);
			var script = go.AddComponent<T>();
			// The fields are set in the same call as AddComponent, so inside a Scene build they
			// are in place before the first Step.
			if (set != null) set(script);
			return go;
		}

		[Fact]
		public void GarageSwipeTutorial_ShownOnce_BackGoesToTheBikeRacingScene()
		{
			GameObject garage = null, tutorial = null;
			Scene(() =>
			{
				tutorial = new GameObject("Swipe") { active = false };
				var menu = new GameObject("Menu") { active = false };
				garage = Hosted<Garage_Script>("Garage", g => { g.MainMenuHUD = menu; g.GarageSwipeTutorialHUD = tutorial; });
			});
			// The tutorial is shown on the first enable only. Turning the garage off and on again
			// must not show it a second time.
			Assert.True(tutorial.active);
			tutorial.active = false;
			garage.active = false;
			garage.active = true;
			Assert.False(tutorial.active);
			Do("key escape");
			// BikeRacing is not registered, so the load is only logged along with the not-added
			// message.
			Assert.True(Printed("Application.LoadLevel BikeRacing"));
			Assert.True(Printed("Level 'BikeRacing' (-1) couldn't be loaded because it has not been added to the build settings."));
		}

		[Fact]
		public void Inventory_EquipsListedItems_ClickEquipsARandomOne_SlotShowsAndSwapsItsItem()
		{
			InvEquipment equipment = null;
			Scene(() =>
			{
				var db = new GameObject("Items").AddComponent<InvDatabase>();
				// Item 9 is in no database, so it only draws a warning. The sword's level must
				// fall between its minimum of 3 and maximum of 4.
				db.items.Add(new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 4 });
				db.items.Add(new InvBaseItem { id = 2, name = "Buckler", slot = InvBaseItem.Slot.Shield });
				var hero = Hosted<EquipItems>("Hero", e => e.itemIDs = new[] { 1, 2, 9 });
				equipment = hero.AddComponent<InvEquipment>();
				Hosted<UIEquipmentSlot>("WeaponSlot", s => { s.equipment = equipment; s.slot = InvBaseItem.Slot.Weapon; s.label = new GameObject("SlotLabel").AddComponent<UILabel>(); });
				Hosted<EquipRandomItem>("RandomButton", r => r.equipment = equipment);
			});
			Host.Step();
			var sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
			Assert.Equal("Sword", sword.name);
			Assert.InRange(sword.itemLevel, 3, 4);
			Assert.Equal("Buckler", equipment.GetItem(InvBaseItem.Slot.Shield).name);
			Assert.True(Printed("Warning: Can't resolve the item ID of 9"));
			// EquipItems removes itself once it has equipped the listed items.
			Assert.Null(Go("Hero").GetComponent<EquipItems>());
			Assert.Equal("Sword", Text("SlotLabel"));

			// The first click takes the weapon off and blanks the label. The second puts the same
			// item instance back on.
			Do("send WeaponSlot OnClick");
			Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
			Assert.Equal("", Text("SlotLabel"));
			Do("send WeaponSlot OnClick");
			Assert.Same(sword, equipment.GetItem(InvBaseItem.Slot.Weapon));

			Do("send RandomButton OnClick");
			// The random pick may land on either slot, so either branch of the check may hold.
			Assert.True(equipment.GetItem(InvBaseItem.Slot.Weapon) != sword || equipment.GetItem(InvBaseItem.Slot.Shield).id == 1);
		}

		[Fact]
		public void ViewportCamera_RectAndSizeFollowTheTwoCorners()
		{
			Transform topLeft = null;
			Camera viewport = null;
			Scene(() =>
			{
				new GameObject("Main") { tag = "MainCamera" }.AddComponent<Camera>();
				topLeft = new GameObject("TopLeft").transform;
				topLeft.position = new Vector3(-1, 1, 10);
				var bottomRight = new GameObject("BottomRight").transform;
				bottomRight.position = new Vector3(1, -1, 10);
				var go = new GameObject("Viewport");
				viewport = go.AddComponent<Camera>();
				var v = go.AddComponent<UIViewport>();
				v.topLeft = topLeft;
				v.bottomRight = bottomRight;
			});
			// The formula takes a 480-pixel-high, 800-wide screen and a 60-degree field of view: f
			// = 240 / tan 30° ≈ 415.7. Corners at ±1 at depth 10 sit 0.1 f ≈ 41.6 pixels from the
			// centre, so x ≈ 0.5 - 41.6 / 800 ≈ 0.448 and height ≈ 83.1 / 480 ≈ 0.173.
			float f = 240 / (float)Math.Tan(Math.PI / 6);
			Assert.Equal(0.5f - 0.1f * f / 800, viewport.rect.x, 4);
			Assert.Equal(0.2f * f / 480, viewport.rect.height, 4);
			Assert.Equal(viewport.rect.height, viewport.orthographicSize);
			// Raising the top corner from 1 to 3 doubles the span to 0.4 f, and after a frame both
			// the rect height and the orthographic size follow it.
			topLeft.position = new Vector3(-1, 3, 10);
			Host.Step();
			Assert.Equal(0.4f * f / 480, viewport.rect.height, 4);
			Assert.Equal(viewport.rect.height, viewport.orthographicSize);
		}

		[Fact]
		public void IndicatorTest_FlashesEverySecond_SinePositionsStepAlong()
		{
			var on = new Material { name = "On" };
			var off = new Material { name = "Off" };
			GameObject light = null;
			Scene(() =>
			{
				light = Hosted<test>("Light", t => t.Mats = new[] { on, off });
				light.AddComponent<Renderer>();
			});
			Host.Step();
			Assert.Same(on, light.renderer.material);
			Host.Run(1);
			// The material swaps each second, and each call to getSinPosition moves z one step on,
			// 0 then 1.
			Assert.Same(off, light.renderer.material);
			Host.Run(1);
			Assert.Same(on, light.renderer.material);
			var script = light.GetComponent<test>();
			Assert.Equal(0f, script.getSinPosition().z);
			Assert.Equal(1f, script.getSinPosition().z);
		}

		[Fact]
		public void DragMovesAgainstTheFinger_CounterCountsSeconds_TyresTurnWithSteering()
		{
			Open();
			var drag = Hosted<NewBehaviourScript>("Drag");
			var timer = Hosted<countdownTimer>("Timer").GetComponent<countdownTimer>();
			Do("touch 100 100 Began");
			Do("touch 200 100 Moved");
			// A 100-pixel finger move to the right carries the object 10 units to the left, and
			// without further touches it stays there.
			Assert.Equal(-10f, drag.transform.position.x, 3);
			Host.Run(2);
			Assert.Equal(-10f, drag.transform.position.x, 3);
			// The range allows for the whole frames that make up the two seconds.
			Assert.InRange(timer.Timer, 2f, 2.2f);
			Do("axis -1");
			// Steering fully left turns the tyre to 325°, that is 35° short of a full turn.
			Assert.Equal(325f, Go("RedCar/TyreLeft").transform.eulerAngles.y, 2);
		}

		[Fact]
		public void TrafficHittingAnObstacle_BecomesATrigger_UnlessShielded()
		{
			Open();
			var obstacle = Hosted<LeftPlayersObstacles>("Obstacle");
			obstacle.AddComponent<BoxCollider>();
			obstacle.transform.position = new Vector3(8, 0, 40);
			Host.Step();
			var car = (GameObject)UnityEngine.Object.Instantiate(Road.EnemyCars[1], new Vector3(8, 0, 40), Quaternion.identity);
			Host.Step();
			// A traffic car placed on the obstacle becomes a trigger. With the player shielded,
			// the next one keeps a solid collider.
			Assert.True(car.collider.isTrigger);
			Main.playerState = PlayerState.Shield;
			var other = (GameObject)UnityEngine.Object.Instantiate(Road.EnemyCars[0], new Vector3(8, 0, 40.5f), Quaternion.identity);
			Host.Step();
			Assert.False(other.collider.isTrigger);
		}

		[Fact]
		public void CoinSetBehindTheCamera_IsRemoved()
		{
			Open();
			float camera = Camera.main.transform.position.z;
			var behind = Hosted<DestroyCoinSet>("Behind");
			// The set 3.5 behind the camera goes and the one 2.5 behind stays, so the limit lies
			// between the two. A destroyed GameObject tests false.
			behind.transform.position = new Vector3(0, 0, camera - 3.5f);
			var ahead = Hosted<DestroyCoinSet>("Ahead");
			ahead.transform.position = new Vector3(0, 0, camera - 2.5f);
			Host.Step(2);
			Assert.False(behind);
			Assert.True(ahead);
		}

		[Fact]
		public void GameOverBackHandler_CountsOnlineGameOvers_BackKeyReturnsToTheMenu()
		{
			Open();
			var menu = Go("MainMenuPanel");
			menu.active = false;
			Hosted<GameOverBackHandleScript>("GameOverBack", g => g.MainMenuHUD = menu);
			Host.Step();
			// Each handler started while online adds one to gameoverAd. The offline one must leave
			// it at 1.
			Assert.Equal(1, PlayerPrefs.GetInt("gameoverAd"));
			Host.Reachability = NetworkReachability.NotReachable;
			Hosted<GameOverBackHandleScript>("Offline", g => g.MainMenuHUD = menu);
			Host.Step();
			Assert.Equal(1, PlayerPrefs.GetInt("gameoverAd"));
			Do("key escape");
			Assert.True(Go("MainMenuPanel").active);
		}
	}
}
