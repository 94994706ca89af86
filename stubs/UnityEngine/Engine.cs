// Stand-in for the engine's own part, used by the host (the example and the tests): the player
// loop (Awake, OnEnable, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate), scene
// loading through builders that the host registers by name, input and trigger contacts that the
// host delivers, and a reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string pendingLevel, prefsFile;
		internal static bool loading, makingAsset;
		internal static float levelStart;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;
		static float fixedTime;

		// What the game logged, and the links it opened, for the host to read.
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();

		// Clears everything, as a fresh start of the game; PlayerPrefs are read from prefsFile when
		// it is given and exists, and saved there by Quit.
		public static void Reset(string prefsFile = null)
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Logs.Clear();
			OpenedUrls.Clear();
			touches.Clear();
			keys.Clear();
			pendingLevel = null;
			loading = makingAsset = false;
			frame = 0;
			Time.time = Time.deltaTime = levelStart = fixedTime = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.loadedLevelName = string.Empty;
			SetScreen(1920, 1080);
			Random.rng = new System.Random(1);
			Engine.prefsFile = prefsFile;
			PlayerPrefs.Load();
			GooglePlayGames.PlayGamesPlatform.Reset();
		}

		public static void Quit() { PlayerPrefs.Save(); }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

		// Builds objects as a scene holds them: Awake and OnEnable run once all are built.
		public static void Build(Action build)
		{
			int first = objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour)
						Wake((MonoBehaviour)c);
		}

		// Loads a scene at once: every object but those kept with DontDestroyOnLoad goes, and the
		// builder registered under that name builds the new one.
		public static void Load(string sceneName)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.keep && ReferenceEquals(go.transform.parent, null))
					DestroyNow(go);
			levelStart = Time.time;
			Application.loadedLevelName = sceneName;
			Action build;
			if (scenes.TryGetValue(sceneName, out build))
				Build(build);
			else
				Debug.Log("Scene " + sceneName + " has no builder");
		}

		// A GameObject outside the scene, as a prefab asset: it gets no callbacks and is found by
		// no search; Instantiate makes scene copies of it.
		public static GameObject Prefab(string name, params Type[] types)
		{
			makingAsset = true;
			try { return new GameObject(name, types); }
			finally { makingAsset = false; }
		}

		// Input for the next frame only.
		public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began)
		{
			touches.Add(new Touch { position = position, phase = phase, fingerId = touches.Count });
		}

		public static void Press(KeyCode key) { keys.Add(key); }

		// A trigger contact between two objects: phase is "Enter", "Stay" or "Exit". Both need an
		// enabled Collider and must be active; each gets the other's collider.
		public static void Trigger(string phase, GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
				return;
			a.SendMessage("OnTrigger" + phase, cb, SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnTrigger" + phase, ca, SendMessageOptions.DontRequireReceiver);
		}

		public static void Visible(GameObject go, bool visible)
		{
			go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
		}

		public static void Run(float seconds, float step = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += step)
				Step(step);
		}

		// One frame of the player loop; step is real time, scaled by Time.timeScale.
		public static void Step(float step = 1f / 60f)
		{
			frame++;
			float scaled = step * Time.timeScale;
			Time.time += scaled;
			Time.deltaTime = scaled;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && Ready(b))
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			fixedTime += scaled;
			Time.deltaTime = Time.fixedDeltaTime;
			for (; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
				Each("FixedUpdate");
			Time.deltaTime = scaled;
			Each("Update");
			RunInvokes();
			foreach (Routine r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (routines.Contains(r) && (r.at >= 0 ? r.at <= Time.time + 1e-4f : r.frame < frame))
					Advance(r);
			Each("LateUpdate");
			touches.Clear();
			keys.Clear();
			foreach (Object o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		static bool Ready(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Ready(b))
					Call(b, method, null, false);
		}

		static void RunInvokes()
		{
			for (;;)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.at <= Time.time + 1e-4f && (next == null || i.at < next.at))
						next = i;
				if (next == null)
					return;
				invokes.Remove(next);
				if (next.owner && !Call(next.owner, next.method, null, false))
					Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
			}
		}

		internal static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Debug.LogError(e);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = wait != null ? Time.time + wait.seconds : -1;
			r.frame = frame;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (loading || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Enable(b, true);
		}

		internal static void Enable(MonoBehaviour b, bool on)
		{
			if (b.live == on)
				return;
			b.live = on;
			Call(b, on ? "OnEnable" : "OnDisable", null, false);
		}

		// Runs on an object whose activeInHierarchy just changed, and on its active children.
		internal static void Activate(GameObject go, bool on)
		{
			if (loading || on && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
				{
					if (on)
						Wake((MonoBehaviour)c);
					else if (((MonoBehaviour)c).awoken)
						Enable((MonoBehaviour)c, false);
				}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Activate(child.gameObject, on);
		}

		// Calls a method by name, public or private, on the script or its base classes, as the
		// engine's messages do; an IEnumerator result runs as a coroutine. False when none exists.
		internal static bool Call(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(b.GetType(), name, hasValue);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				if (value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					value = Convert.ChangeType(value, ps[0].ParameterType);
				args = new object[] { value };
			}
			try
			{
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static MethodInfo Find(Type type, string name, bool hasValue)
		{
			string key = type.FullName + "." + name + hasValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n <= 1 && (found == null || n == (hasValue ? 1 : 0)))
						found = m;
				}
			return methods[key] = found;
		}

		internal static Object Instantiate(Object original)
		{
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading, wasAsset = makingAsset;
			loading = true;
			makingAsset = false;
			GameObject copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			foreach (Object c in new List<Object>(map.Values))
				if (c is Component && !(c is Transform))
					Remap(c, map);
			loading = wasLoading;
			makingAsset = wasAsset;
			if (!loading && copy.activeInHierarchy)
				Activate(copy, true);
			return map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag;
			go.SetActive(src.activeSelf);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform))
				{
					Component copy = (Component)c.CloneRaw();
					MonoBehaviour b = copy as MonoBehaviour;
					if (b != null)
						b.awoken = b.live = b.started = false;
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in src.transform)
				Copy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		// References to objects inside the copied hierarchy point at their copies, as in Unity.
		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Object v = f.GetValue(o) as Object, copy;
					if (!ReferenceEquals(v, null) && map.TryGetValue(v, out copy))
						f.SetValue(o, copy);
				}
		}

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				MonoBehaviour b = o as MonoBehaviour;
				if (b != null && b.live)
					Enable(b, false);
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
				behaviours.Remove(b);
				return;
			}
			go.SetActive(false);
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			go.transform.SetParent(null, false);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
			behaviours.RemoveAll(b => b.destroyed);
		}
	}
}
