using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace CarRacing
{
	/// <summary>
	/// The start: registers the scenes with the engine stand-in, loads the splash and runs the game between
	/// typed commands, one a line on standard input (README lists them).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.EnableTouch = args.Contains("--touch");
			Scenes.Register();
			Host.Load("Splash");
			Host.Step(3);
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>An active object by name first, or a path of names from it ("Panel/Child").</summary>
		public static GameObject Find(string path)
		{
			var names = path.Split('/');
			var go = Host.Objects.Where(g => g.name == names[0]).OrderBy(g => g.active ? 0 : 1).FirstOrDefault();
			foreach (var n in names.Skip(1)) go = go == null ? null : go.transform.FindChild(n)?.gameObject;
			if (go == null) throw new ArgumentException("no object " + path);
			return go;
		}

		public static void Run(string line)
		{
			var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			switch (w[0])
			{
				case "wait": Host.Run(F(w[1])); return;
				case "show":
					if (w.Length > 1)
					{
						var go = Find(w[1]);
						Console.WriteLine(w[1] + " at " + go.transform.position);
						Show(go, w[1], true);
					}
					else foreach (var root in Host.Objects.Where(g => g.transform.parent == null).ToArray()) Show(root, root.name, false);
					return;
				case "quit": Host.QuitRequested = true; return;
				case "send":
					Host.StartNew();
					if (w.Length > 3) Find(w[1]).SendMessage(w[2], Value(string.Join(" ", w.Skip(3))));
					else Find(w[1]).SendMessage(w[2]);
					break;
				case "type": Find(w[1]).GetComponent<UILabel>().text = string.Join(" ", w.Skip(2)); break;
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "axis": Host.Axis = F(w[1]); break;
				case "mouse": Host.MouseDown(F(w[1]), F(w[2])); break;
				case "release": Host.MouseUp(); break;
				case "touch": Host.Touch(F(w[1]), F(w[2]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true)); break;
				case "tilt": Host.Acceleration = new Vector3(0, F(w[1]), 0); break;
				default: Console.WriteLine("unknown command: " + w[0]); return;
			}
			Host.Step();
		}

		static object Value(string s)
		{
			bool b;
			int i;
			if (bool.TryParse(s, out b)) return b;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			return s;
		}

		/// <summary>
		/// The text of each active label and the name of each active sprite; with detail (a named object) also each
		/// yellow label, each slider's value and each renderer's material, with its texture when one is set.
		/// </summary>
		static void Show(GameObject go, string path, bool detail)
		{
			if (!go.active) return;
			var label = go.GetComponent<UILabel>();
			var sprite = go.GetComponent<UISprite>();
			var slider = go.GetComponent<UISlider>();
			var material = go.renderer == null ? null : go.renderer.sharedMaterial;
			if (label != null) Console.WriteLine(path + ": " + label.text);
			if (detail && label != null && label.color.Equals(Color.yellow)) Console.WriteLine(path + " (yellow)");
			if (sprite != null) Console.WriteLine(path + " [" + sprite.spriteName + "]");
			if (detail && slider != null) Console.WriteLine(path + " (slider " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture) + ")");
			if (detail && material != null)
				Console.WriteLine(path + " <material " + material.name + (material.mainTexture == null ? "" : ", texture " + material.mainTexture.name) + ">");
			for (int i = 0; i < go.transform.childCount; i++)
			{
				var child = go.transform.GetChild(i).gameObject;
				Show(child, path + "/" + child.name, detail);
			}
		}
	}
}
