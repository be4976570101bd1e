// Stand-in for UnityEngine's services: Time, Input, PlayerPrefs, Application, Screen, Debug, Handheld, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The sum of the scaled frame steps.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		/// <summary>
		/// Only the Horizontal axis carries input here and any other name gives 0, while Unity
		/// reports each axis set up in its Input Manager and throws for a name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? Host.Axis : 0; }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			// A name that is not a KeyCode member gives false in this stub, while Unity throws an
			// ArgumentException for an unknown key name.
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}
		public static bool GetMouseButton(int button) { return button == 0 && Host.MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch[] touches { get { return Host.touches.ToArray(); } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static Vector3 acceleration { get { return Host.Acceleration; } }
	}

	/// <summary>Kept in a plain text file (Host.PrefsPath), one "key TAB value" a line, written at each Set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string loadedFrom;

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null || loadedFrom != Host.PrefsPath)
				{
					loadedFrom = Host.PrefsPath;
					data = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(l => l.Split(new[] { '\t' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return data;
			}
		}

		public static int GetInt(string key)
		{
			string s;
			int i;
			return Data.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}
		public static string GetString(string key)
		{
			string s;
			return Data.TryGetValue(key, out s) ? s : "";
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value)
		{
			Data[key] = value;
			File.WriteAllLines(loadedFrom, data.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>At the end of the frame the scene is replaced; an unknown name is only logged.</summary>
		public static void LoadLevel(string name)
		{
			Host.Print("Application.LoadLevel " + name);
			if (Host.Has(name)) Host.pendingLevel = name;
			else Host.Print("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}
		public static void Quit() { Host.Print("Application.Quit"); Host.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL, while Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("Application.OpenURL " + url); }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		/// <summary>
		/// Only stored here; nothing dims or stays awake as it does on a Unity device.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Debug
	{
		public static void Log(object message) { Host.Print(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs the call, while Unity vibrates a phone.
		/// </summary>
		public static void Vibrate() { Host.Print("Handheld.Vibrate"); }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>Posts the form at once over HTTP, through the http_proxy setting when there is one; a coroutine that yields it waits until it is done.</summary>
	public sealed class WWW
	{
		readonly Task task;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			text = "";
			task = Post(url, form);
		}

		async Task Post(string url, WWWForm form)
		{
			var handler = new HttpClientHandler();
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
			try
			{
				using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				{
					var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
					text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		internal void Wait() { task.Wait(); }
	}
}
