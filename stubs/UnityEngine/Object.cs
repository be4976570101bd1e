// Stand-in for UnityEngine's scene graph: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only the bool conversion reads this flag, because == and != are not overloaded: a
		/// destroyed object still differs from null under ==, unlike Unity, where it compares equal
		/// to null.
		/// </summary>
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>True until destroyed.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj && !Host.toDestroy.Contains(obj)) Host.toDestroy.Add(obj);
		}

		/// <summary>Clones a prefab's (or scene object's) whole hierarchy into the scene; references inside it point at the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			var nodes = clone.Subtree();
			Host.scene.AddRange(nodes);
			if (!Host.loading) foreach (var n in nodes) if (n.activeSelf) Host.Wake(n);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			// The clone keeps the source's name as it is, unlike Unity, which adds "(Clone)" to
			// the name of the instantiated root.
			var g = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, activeSelf = s.activeSelf };
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPos = s.transform.localPos;
			g.transform.localRot = s.transform.localRot;
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (var c in s.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, unlike
				// Unity's Instantiate, which carries over only serialized fields and leaves the
				// rest at their initial values.
				var n = (Component)c.MemberwiseClone();
				n.go = g;
				n.ResetClone();
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var child in s.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c), n;
					if (v is Object && map.TryGetValue(v, out n)) f.SetValue(c, n);
					var arr = v as Array;
					if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()) && arr.Cast<object>().Any(e => e != null && map.ContainsKey(e)))
					{
						var copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out n)) copy.SetValue(n, i);
						f.SetValue(c, copy);
					}
				}
		}

		/// <summary>Components of that type on active scene objects, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.scene.Where(g => g.activeSelf).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
			var arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		/// <summary>
		/// Gives the bare name, unlike Unity, whose ToString adds the type in parentheses after the
		/// name.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			if (inScene) Host.scene.Add(this);
		}

		internal bool inScene { get { return !prefab && !destroyed; } }

		internal List<GameObject> Subtree()
		{
			var list = new List<GameObject> { this };
			foreach (var c in transform.children) list.AddRange(c.gameObject.Subtree());
			return list;
		}

		/// <summary>This object's own active state (Unity 3): its children keep theirs.</summary>
		public bool active { get { return activeSelf; } set { SetActive(new List<GameObject> { this }, value); } }

		public void SetActiveRecursively(bool state) { SetActive(Subtree(), state); }

		/// <summary>All flags change first; then, from the top down, each object that still has the new state is told.</summary>
		static void SetActive(List<GameObject> nodes, bool state)
		{
			var changed = nodes.Where(n => n.activeSelf != state).ToList();
			foreach (var n in changed) n.activeSelf = state;
			if (Host.loading) return;
			foreach (var n in changed)
				if (n.inScene && n.activeSelf == state)
				{
					if (state) Host.Wake(n); else Host.Sleep(n);
				}
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		/// <summary>Each component that a RequireComponent attribute names and the object lacks is added first.</summary>
		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (!Host.loading && inScene && activeSelf) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeSelf) return null;
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public bool CompareTag(string t) { return tag == t; }

		/// <summary>The object and every parent active.</summary>
		internal bool activeInHierarchy { get { return activeSelf && (transform.parentT == null || transform.parentT.go.activeInHierarchy); } }

		/// <summary>Nothing is delivered to an object that is not active in the hierarchy.</summary>
		public void SendMessage(string methodName) { if (activeInHierarchy) Host.Send(this, methodName, true); }
		public void SendMessage(string methodName, object value) { if (activeInHierarchy) Host.Send(this, methodName, true, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Active scene objects only.</summary>
		public static GameObject Find(string name) { return Host.scene.FirstOrDefault(g => g.activeSelf && g.name == name); }
		/// <summary>
		/// Any string is compared as given, and an unknown tag gives null in this stub, unlike
		/// Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public bool CompareTag(string t) { return go.CompareTag(t); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		internal virtual void ResetClone() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, enabledNotified;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (Host.loading || !go.inScene || !go.activeSelf || !awoken || value == enabledNotified) return;
				enabledNotified = value;
				Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal override void ResetClone() { awoken = started = enabledNotified = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		/// <summary>Starts the named method (private ones too) as a coroutine, so StopCoroutine can find it by that name.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Host.FindMethod(GetType(), methodName, 0);
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in Host.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, name = methodName, at = Time.time + time, frame = Host.frameCount }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == this && i.name == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine { }

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
			set { localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// Only direct children are searched, by exact name, unlike Unity, where the name may be a
		/// path with '/' that walks down through descendants.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.go.name == name); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}
}
