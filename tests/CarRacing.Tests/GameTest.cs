using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarRacing.Tests
{
	/// <summary>Each test gets a fresh world, its own PlayerPrefs file and the start's own scenes.</summary>
	public abstract class GameTest : IDisposable
	{
		protected GameTest()
		{
			Host.Reset();
			Host.PrefsPath = Path.Combine(Path.GetTempPath(), "carracing-prefs-" + Guid.NewGuid() + ".txt");
			Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			UnityEngine.Random.seed = 7;
			Scenes.EnableTouch = false;
			Scenes.Register();
		}

		public virtual void Dispose() { File.Delete(Host.PrefsPath); }

		/// <summary>The CarRacing scene after its first frame: the main menu.</summary>
		protected static void Open()
		{
			Host.Load("CarRacing");
			Host.Step();
		}

		/// <summary>A typed command, as the start runs it.</summary>
		protected static void Do(string command) { Program.Run(command); }
		protected static GameObject Go(string path) { return Program.Find(path); }
		protected static T Get<T>(string path) where T : Component { return Go(path).GetComponent<T>(); }
		protected static string Text(string path) { return Get<UILabel>(path).text; }
		protected static bool Printed(string line) { return Host.Output.Contains(line); }
		protected static int CountTagged(string tag) { return Host.Objects.Count(g => g.tag == tag); }
		protected static MainScript Main { get { return Get<MainScript>("GameManager"); } }
		protected static Road_Platform Road { get { return Get<Road_Platform>("GameManager"); } }
		protected static Player_Behaviour Car { get { return Get<Player_Behaviour>("Player"); } }
		protected static Transform Player { get { return Go("Player").transform; } }

		/// <summary>Play pressed and the countdown run out: the race is on. Safe: traffic passes through the player.</summary>
		protected static void Race(bool safe = true)
		{
			if (safe)
			{
				Go("Player").layer = 10;
				UnityEngine.Physics.IgnoreLayerCollision(8, 10, true);
			}
			Do("send ClickManager CallStartingCountDownWindow");
			Host.Run(4.5f);
			Assert.Equal(GameState.Running, Main.gamestate);
		}

		protected static GameObject Spawn(GameObject prefab, float dx, float dz)
		{
			return (GameObject)UnityEngine.Object.Instantiate(prefab, Player.position + new Vector3(dx, 0, dz), Quaternion.identity);
		}

		/// <summary>Frames run until the condition holds, for at most that many seconds.</summary>
		protected static bool Within(float seconds, Func<bool> condition)
		{
			for (int i = 0; i < seconds * 30; i++, Host.Step()) if (condition()) return true;
			return condition();
		}

		/// <summary>Distance the player covers in one second.</summary>
		protected static float Pace()
		{
			float z = Player.position.z;
			Host.Run(1);
			return Player.position.z - z;
		}
	}
}
