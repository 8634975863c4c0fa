// Stand-in of the Unity engine, so that the game's scripts build and run off Unity: objects,
// components, the scene and the host's frame loop. Only what the scripts call, written from how
// they call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;

		/// <summary>
		/// Clones a template with its children and components into the scene. Public values, strings,
		/// arrays and engine objects are copied, references inside the template pointing at the clone;
		/// other objects, such as a Button's onClick, are the clone's own, without run-time listeners.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = original.Clone(map);
			foreach (var pair in map)
			{
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = f.GetValue(pair.Key);
					if (value is Object || value is string || value is Array || f.FieldType.IsValueType)
					{
						f.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
					}
				}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.Wake();
			return clone;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) { Host.Destroyed.Add(go); }
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>
		/// The object is in the current scene; with RectTransform among the types it is a UI object.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) { AddComponent(t); }
			Host.Roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Wake();
		}

		public static GameObject Find(string name)
		{
			return Host.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Calls the method of that name, of any access, with no or one parameter, on every
		/// MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) { continue; }
				received = true;
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) { Debug.Log("SendMessage " + methodName + " has no receiver!"); }
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		internal GameObject Clone(Dictionary<object, object> map)
		{
			var clone = new GameObject(name, transform.GetType()) { active = active };
			map[this] = clone;
			map[transform] = clone.transform;
			foreach (Component c in components.Skip(1)) { map[c] = clone.AddComponent(c.GetType()); }
			foreach (Transform child in transform.children) { child.gameObject.Clone(map).transform.parent = clone.transform; }
			return clone;
		}

		/// <summary>
		/// Awake runs once on each component of an active object, when it first becomes active.
		/// </summary>
		internal void Wake()
		{
			if (!activeInHierarchy) { return; }
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				b.Call("Awake");
			}
			foreach (Transform child in transform.children.ToList()) { child.gameObject.Wake(); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// Position, scale and angles are plain values: a child's position is its parent's position
	/// plus its localPosition.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 angles;

		/// <summary>
		/// Read back in 0..360, as the engine keeps the angles as a rotation.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting it keeps the world position; a root object is one of the scene's roots.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null) { _parent.children.Remove(this); } else { Host.Roots.Remove(gameObject); }
				_parent = value;
				if (value != null) { value.children.Add(this); } else { Host.Roots.Add(gameObject); }
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// The host's part: scene builders, the frame loop, the keyboard, clicks and Quit.
	/// </summary>
	public static class Host
	{
		public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>();
		public static bool Running = true;
		internal static List<GameObject> Roots = new List<GameObject>(), Destroyed = new List<GameObject>();
		internal static int? levelToLoad;

		/// <summary>
		/// Every object of the scene, active or not.
		/// </summary>
		public static IEnumerable<GameObject> All() { return Roots.ToList().SelectMany(Tree); }

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		/// <summary>
		/// Takes a built object out of the scene, as a template that Instantiate clones.
		/// </summary>
		public static GameObject Template(GameObject go)
		{
			Roots.Remove(go);
			return go;
		}

		/// <summary>
		/// Drops the current scene, builds scene index with its builder, then runs Awake and Start,
		/// as before the scene's first frame.
		/// </summary>
		public static void Load(int index)
		{
			Roots.Clear();
			Application.loadedLevel = index;
			Scenes[index]();
			foreach (GameObject go in Roots.ToList()) { go.Wake(); }
			Start(Live());
		}

		static List<MonoBehaviour> Live()
		{
			return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Start(List<MonoBehaviour> live)
		{
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
			{
				b.started = true;
				b.Call("Start");
			}
		}

		/// <summary>
		/// One frame: Start, the host's input (clicks, mouse and trigger events), Update, then the
		/// frame's Destroy calls and a pending LoadLevel.
		/// </summary>
		public static void Frame(float seconds, Action input = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			List<MonoBehaviour> live = Live();
			Start(live);
			input?.Invoke();
			foreach (MonoBehaviour b in live.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) { b.Call("Update"); }
			foreach (GameObject go in Destroyed)
			{
				if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); } else { Roots.Remove(go); }
			}
			Destroyed.Clear();
			Down.Clear();
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				Load(level);
			}
		}

		/// <summary>
		/// A click: the onClick of an enabled Button on an active object.
		/// </summary>
		public static void Click(GameObject go)
		{
			var button = go.GetComponent<UI.Button>();
			if (button != null && button.enabled && go.activeInHierarchy && button.onClick != null) { button.onClick.Invoke(); }
		}

		/// <summary>
		/// A new run: the engine's settings as at launch, no scene.
		/// </summary>
		public static void Reset()
		{
			Roots.Clear();
			Destroyed.Clear();
			Held.Clear();
			Down.Clear();
			levelToLoad = null;
			Running = true;
			PlayerPrefs.keys.Clear();
			QualitySettings.level = 0;
			AudioListener.volume = 1;
			Time.timeScale = 1;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}
	}
}
