// Stand-in for the Unity engine (UnityEngine): only the members this project calls, with the engine
// behaviour its scripts rely on (object lifetime, activation messages, frames, coroutines, Resources).
// It is not Unity; the host (example/ or the tests) builds the scene and calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Copies a GameObject (or a component's GameObject) with its children, components and public
		/// field values; references into the original tree point at the copies.</summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) return null;
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = GameObject.CloneTree(src, null, map);
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					// Only public, writable fields are copied. A List, or any value that is
					// neither an Object nor an Object array, stays shared with the original. Unity
					// also copies serialized private fields and gives the clone its own lists.
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				}
			}
			copy.isAsset = false;
			Engine.roots.Add(copy);
			if (copy.activeSelf) copy.Propagate(true);
			return original is GameObject ? (Object)copy : map[original];
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, to;
			if (null != (object)o) return map.TryGetValue(o, out to) ? to : v;
			var arr = v as Object[];
			if (arr == null) return v;
			var copy = (Object[])arr.Clone();
			for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
			return copy;
		}

		/// <summary>
		/// The destroy happens at once and no OnDestroy is sent. Unity delays the actual destroy
		/// until after the current Update loop and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (IsNull(o)) return;
			var go = o as GameObject;
			if (go == null) { var c = (Component)o; c.gameObject.components.Remove(c); c.destroyed = true; return; }
			var was = go.activeInHierarchy;
			go.destroyed = true;
			if (was) go.Propagate(false);
			go.transform.SetParentRaw(null);
			Engine.roots.Remove(go);
			go.MarkDestroyed();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var root in Engine.roots.ToArray())
			{
				if (!root.activeInHierarchy) continue;
				var found = root.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		public bool activeSelf { get; private set; }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object") : this(name, false) { }

		GameObject(string name, bool asset)
		{
			this.name = name;
			activeSelf = true;
			isAsset = asset;
			components.Add(new Transform { gameObject = this });
			if (!asset) Engine.roots.Add(this);
		}

		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name, true) { activeSelf = src.activeSelf, isAsset = parent == null };
			var t = go.transform;
			map[src] = go; map[src.transform] = t;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) t.SetParentRaw(parent);
			foreach (var c in src.components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = go;
				var b = c as Behaviour;
				if (b != null) ((Behaviour)cc).enabled = b.enabled;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children) child.gameObject.MarkDestroyed();
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelf) return false;
				var p = transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			var was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Propagate(!was);
		}

		/// <summary>Sends Awake/OnEnable or OnDisable down the tree as it becomes active or inactive.</summary>
		internal void Propagate(bool on)
		{
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || on != activeInHierarchy) continue;
				if (on) mb.Activate(); else mb.Deactivate();
			}
			foreach (var child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) mb.Activate();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
			foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		/// <summary>Calls the method on every MonoBehaviour of this object; a method returning IEnumerator
		/// starts as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			var received = false;
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				var m = mb == null ? null : Engine.FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				received = true;
				var result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			}
			if (!received) Debug.LogError(string.Format("SendMessage {0} has no receiver on {1}", methodName, name));
		}

		/// <summary>Finds an active object by name or by a path whose first part is any active object.</summary>
		public static GameObject Find(string path)
		{
			var parts = path.Split(new[] { '/' }, 2);
			foreach (var root in Engine.roots.ToArray())
			{
				var found = FindIn(root.transform, parts);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindIn(Transform t, string[] parts)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			if (t.name == parts[0])
			{
				var hit = parts.Length == 1 ? t : t.Find(parts[1]);
				if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
			}
			foreach (var child in t.children)
			{
				var found = FindIn(child, parts);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Reparenting keeps the local values and sends OnEnable/OnDisable where activity changes.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				var was = gameObject.activeInHierarchy;
				if (m_parent == null) Engine.roots.Remove(gameObject);
				SetParentRaw(value);
				if (value == null && !gameObject.isAsset) Engine.roots.Add(gameObject);
				if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			get
			{
				// Rotation is ignored here, and the world position comes only from the parents'
				// positions and scales. Unity also rotates the local position by the parents'
				// rotations.
				if (m_parent == null) return localPosition;
				var s = m_parent.lossyScale;
				var p = m_parent.position;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_parent == null) return localScale;
				var s = m_parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		/// <summary>Finds a descendant by relative path, inactive ones included; null when there is none.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, onEnabled, started;

		internal void Activate()
		{
			if (!awoken) { awoken = true; Engine.Call(this, "Awake"); }
			if (enabled && !onEnabled && !destroyed && gameObject.activeInHierarchy) { onEnabled = true; Engine.Call(this, "OnEnable"); }
		}

		internal void Deactivate()
		{
			if (!onEnabled) return;
			onEnabled = false;
			Engine.Call(this, "OnDisable");
		}

		/// <summary>Runs the routine to its first yield now; the rest runs over the frames while this object is active.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(co)) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wakeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side of the engine: the scene's roots, the frame and a reset to an empty scene.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Stopwatch clock = Stopwatch.StartNew();

		/// <summary>Seconds of real time since the program started.</summary>
		public static double time { get { return clock.Elapsed.TotalSeconds; } }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[key] = m;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name);
			// A message method that returns IEnumerator is called and its result is dropped, so
			// the body of an IEnumerator Start never runs. Unity starts such a Start as a
			// coroutine.
			if (m != null && m.GetParameters().Length == 0) m.Invoke(mb, null);
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>One frame: Start for new behaviours, then FixedUpdate, Update and the coroutines.</summary>
		public static void Frame()
		{
			Input.NextFrame();
			var all = roots.ToArray().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToList();
			foreach (var mb in all.Where(Running).Where(x => !x.started).ToList())
			{
				mb.started = true;
				Call(mb, "Start");
			}
			// FixedUpdate runs exactly once per frame, and there is no LateUpdate. In Unity,
			// FixedUpdate runs zero or more times a frame at a fixed time step.
			foreach (var name in new[] { "FixedUpdate", "Update" })
			{
				foreach (var mb in all) if (Running(mb)) Call(mb, name);
			}
			foreach (var co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.wakeAt > time) continue;
				if (!Step(co)) coroutines.Remove(co);
			}
		}

		internal static bool Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) return false;
			var wait = co.routine.Current as WaitForSeconds;
			// A WaitForSeconds counts real seconds from Engine.time, and no time scale applies.
			// Unity's counts scaled game time. Any other yielded value, null included, resumes on
			// the next frame.
			co.wakeAt = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		/// <summary>Destroys every scene object and forgets the registered assets: an empty scene.</summary>
		public static void Reset()
		{
			// OnDisable handlers may make new singletons while the scene goes; those go too.
			while (roots.Count > 0) foreach (var root in roots.ToArray()) Object.Destroy(root);
			coroutines.Clear();
			Resources.assets.Clear();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	/// <summary>Plays no clips: it keeps the triggers set and, where an end event is named, sends it to its
	/// object once the clip's length has passed, as an animation event would.</summary>
	public class Animator : MonoBehaviour
	{
		public string endEvent;
		public float length = 1f;
		public List<string> triggers = new List<string>();
		double endAt = -1;

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (!string.IsNullOrEmpty(endEvent)) endAt = Engine.time + length;
		}

		void Update()
		{
			if (endAt < 0 || Engine.time < endAt) return;
			endAt = -1;
			SendMessage(endEvent);
		}
	}

	public class ParticleSystem : Component
	{
		public int playCount;
		public void Play() { playCount++; }
	}

	/// <summary>An orthographic camera looking down z with half a view's height of orthographicSize.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public float aspect = 1f;

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			// Only the camera's position is used and its rotation is not applied. Unity's
			// conversion follows the camera's full transform.
			var c = transform.position;
			var h = 2f * orthographicSize;
			return new Vector3((p.x - c.x) / (h * aspect) + 0.5f, (p.y - c.y) / h + 0.5f, p.z - c.z);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
	}

	/// <summary>Assets the host registers by path, and text files under Resources/ beside the program.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset; a GameObject becomes a prefab, outside the scene.</summary>
		public static void Add(string path, Object asset)
		{
			var go = asset as GameObject;
			if (go != null && go.transform.parent == null) { go.isAsset = true; Engine.roots.Remove(go); }
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			foreach (var ext in new[] { ".csv", ".txt" })
			{
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string version = "1.0.0";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string lastOpenedURL;

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("open URL: " + url);
		}
	}

	public enum KeyCode { None, Escape, Alpha1, Alpha2 }

	/// <summary>A key the host presses is down for the next frame and up for the one after.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static void Press(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void NextFrame()
		{
			up.Clear(); up.UnionWith(down);
			down.Clear(); down.UnionWith(pressed);
			pressed.Clear();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
