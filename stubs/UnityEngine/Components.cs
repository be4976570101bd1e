// Stand-in for UnityEngine's components and assets: physics, rendering, camera, audio and animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>No dynamics: forces and gravity move nothing; it makes its colliders report contacts.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	/// <summary>A box on the world axes: centre and size, rotation and scale left out.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public sealed class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<int> ignored = new HashSet<int>();
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		/// <summary>
		/// Boxes that overlap, where one side has a Rigidbody on itself or a parent (not the same one), tell both
		/// objects: with a trigger on either side OnTriggerEnter/Stay/Exit, otherwise OnCollisionEnter.
		/// </summary>
		internal static void Simulate()
		{
			var cols = Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
			var bodies = cols.Select(c => c.attachedRigidbody).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					BoxCollider a = cols[i], b = cols[j];
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					if (ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer) || !Overlap(a, b)) continue;
					var key = Tuple.Create<Collider, Collider>(a, b);
					now.Add(key);
					bool was = touching.Contains(key);
					if (a.isTrigger || b.isTrigger) Tell(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
					else if (!was)
					{
						Host.Send(a.gameObject, "OnCollisionEnter", false, new Collision(b));
						Host.Send(b.gameObject, "OnCollisionEnter", false, new Collision(a));
					}
				}
			foreach (var gone in touching.Where(k => !now.Contains(k)))
				if (gone.Item1 && gone.Item2 && gone.Item1.gameObject.activeSelf && gone.Item2.gameObject.activeSelf && (gone.Item1.isTrigger || gone.Item2.isTrigger))
					Tell(gone.Item1, gone.Item2, "OnTriggerExit");
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			Host.Send(a.gameObject, message, false, b);
			Host.Send(b.gameObject, message, false, a);
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
			Vector3 s = (a.size + b.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetVector(string propertyName, Vector4 vector) { vectors[propertyName] = vector; }
		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			return vectors.TryGetValue(propertyName, out v) ? v : new Vector4();
		}

		internal Material Copy()
		{
			var copy = (Material)MemberwiseClone();
			copy.vectors = new Dictionary<string, Vector4>(vectors);
			return copy;
		}
	}

	/// <summary>material is the renderer's own: a copy of sharedMaterial made on first read, or the one set.</summary>
	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool ownMaterial;

		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null)
				{
					sharedMaterial = sharedMaterial.Copy();
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}

		/// <summary>A clone shares the original's material until it reads its own.</summary>
		internal override void ResetClone() { ownMaterial = false; }
	}

	/// <summary>A plain perspective camera: WorldToScreenPoint projects onto Screen.width x Screen.height.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return Host.scene.Where(g => g.activeSelf && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
		}
	}

	public class AudioClip : Object { }

	/// <summary>Prints one line for each Play, PlayOneShot and Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public void Play() { Host.Print("AudioSource.Play " + clip + Muted()); }
		public void PlayOneShot(AudioClip oneShot) { Host.Print("AudioSource.PlayOneShot " + oneShot + Muted()); }
		public void Stop() { Host.Print("AudioSource.Stop"); }
		string Muted() { return mute ? " (muted)" : ""; }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	/// <summary>No curves: a length and the events.</summary>
	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length { get; set; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal float time;
		public float length { get { return clip.length; } }
	}

	/// <summary>Knows its clips; playing one moves nothing, but each of its events is sent to the object when the clip's time reaches it.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

		public bool Play(string animation)
		{
			playing = this[animation];
			if (playing != null) playing.time = 0;
			return playing != null;
		}

		/// <summary>The default clip plays when the object becomes active.</summary>
		void OnEnable()
		{
			if (playAutomatically && clip != null) Play(clip.name);
		}

		/// <summary>One frame of the playing clip: the events it passes are sent, those left at its end too; then it stops.</summary>
		internal void Sample(float deltaTime)
		{
			var state = playing;
			if (state == null) return;
			float from = state.time;
			state.time += deltaTime;
			bool end = state.time >= state.length;
			foreach (var e in state.clip.events.ToList())
				if (e.time >= from && (e.time < state.time || end)) gameObject.SendMessage(e.functionName);
			if (end && playing == state) playing = null;
		}
	}

	public class GUIStyle { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
