// Stand-in of the Unity engine (not the engine): the frame loop, scenes, time, input and the
// message calls. The host (example/) registers scene builders, feeds keys and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal const string keptscene = "DontDestroyOnLoad";
		static List<GameObject> objects = new List<GameObject>();
		static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
		static Dictionary<string, (int index, Action build)> builders = new Dictionary<string, (int, Action)>();
		internal static List<string> loaded = new List<string>();
		internal static string activescene;
		internal static string buildingscene;
		internal static bool deferring;
		static double fixedaccum;
		/// <summary>The engine's events as they happen (scene loaded, object destroyed, sound played...).</summary>
		public static Action<string> trace;
		public static int frame { get; private set; }

		/// <summary>Forgets every object, scene, key and clock: a fresh start for the next run.</summary>
		public static void Reset()
		{
			objects.Clear(); destroys.Clear(); loads.Clear(); builders.Clear(); loaded.Clear();
			activescene = null; buildingscene = null; errors.Clear(); deferring = false; fixedaccum = 0; frame = 0; trace = null;
			Time.reset(); Input.SetKeys(new KeyCode[0], Vector3.zero); Input.endframe();
			Random.InitState(0); Resources.cache.Clear(); Camera.cams.Clear();
			Physics.reset();
		}
		public static void RegisterScene(string name, int buildIndex, Action build) { builders[name] = (buildIndex, build); }
		internal static string scenename(int index) { return builders.FirstOrDefault(b => b.Value.index == index).Key; }
		internal static int sceneindex(string name) { return builders.TryGetValue(name, out var b) ? b.index : -1; }
		internal static void log(string what) { trace?.Invoke(what); }
		/// <summary>Exceptions thrown by scripts: as the engine does, each is logged and the frame goes on.</summary>
		public static List<string> errors = new List<string>();
		static void fail(MonoBehaviour b, string where, Exception e)
		{
			string what = b.GetType().Name + "." + where + " on " + b.gameObject.name + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			errors.Add(what);
			log("exception " + what);
		}

		/// <summary>Marks a built object (and its children) as a prefab: an asset that only Instantiate copies.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (Transform t in g.transform.tree()) { t.gameObject.isprefab = true; objects.Remove(t.gameObject); }
			return g;
		}
		/// <summary>Live scene objects, prefabs left out, in creation order.</summary>
		public static IEnumerable<GameObject> live() { return objects.Where(g => !g.destroyed).ToList(); }
		public static IEnumerable<string> scenes() { return loaded; }

		internal static void register(GameObject g)
		{
			g.scene = buildingscene ?? activescene;
			objects.Add(g);
		}

		// Messages: found by name on the most-derived class, private and inherited private included.
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo message(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return messages[(type, name)] = m;
		}
		internal static void send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = message(b.GetType(), name);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try { object r = m.Invoke(b, args); if (r is IEnumerator e) startroutine(b, e, null); }
			catch (TargetInvocationException e) { fail(b, name, e.InnerException); }
		}
		/// <summary>Sends a message to every script on the object, disabled ones too, as the engine's trigger calls do.</summary>
		internal static void SendToObject(GameObject g, string name, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList())
				if (c is MonoBehaviour m && !m.destroyed) send(m, name, arg);
		}

		internal static void wake(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			if (!m.awoken) { m.awoken = true; send(m, "Awake"); }
			if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) send(m, "OnEnable");
		}
		internal static void wake(GameObject g)
		{
			if (g.isprefab) return;
			foreach (Transform t in g.transform.tree())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList()) wake(c);
		}
		internal static void sleep(GameObject g)
		{
			foreach (Transform t in g.transform.tree())
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour m) m.routines.Clear();
		}

		// Serialized defaults: public and [SerializeField] fields of a new component.
		internal static IEnumerable<FieldInfo> serialized(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && f.DeclaringType.Assembly != typeof(Engine).Assembly)
						yield return f;
		}
		static bool serializable(Type t) { return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t); }
		internal static void serializeddefaults(object o)
		{
			foreach (FieldInfo f in serialized(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
				else if (serializable(t)) { object v = Activator.CreateInstance(t); serializeddefaults(v); f.SetValue(o, v); }
			}
		}

		// Instantiate: copies the tree and the serialized fields, pointing inner references at the copies.
		internal static Object instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>();
			bool was = deferring;
			deferring = true;
			GameObject copy = copytree(src.transform, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) copyfields(sc, pair.Value, map);
			deferring = was;
			copy.name = src.name + "(Clone)";
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			log("created " + copy.name);
			if (!deferring) wake(copy);
			return map[original];
		}
		static GameObject copytree(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src.gameObject] = g;
			map[src] = g.transform;
			g.tag = src.gameObject.tag; g.layer = src.gameObject.layer;
			if (!src.gameObject.activeSelf) g.SetActive(false);
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = src.localPosition;
			g.transform.localRotation = src.localRotation;
			g.transform.localScale = src.localScale;
			foreach (Component c in src.gameObject.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.attach(g);
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.children) copytree(child, g.transform, map);
			return g;
		}
		static void copyfields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in (src is Component && !(src is MonoBehaviour)) ? allfields(src.GetType()) : serialized(src.GetType()))
				f.SetValue(dst, copyvalue(f.GetValue(src), map));
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
		}
		static IEnumerable<FieldInfo> allfields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) yield return f;
		}
		static object copyvalue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(copyvalue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in l) n.Add(copyvalue(e, map));
				return n;
			}
			if (serializable(t))
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in serialized(t)) f.SetValue(n, copyvalue(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// Destroy: at the end of the frame, or after t seconds of scaled time; the earliest wins.
		internal static void destroy(Object obj, float t)
		{
			if (obj == null) return;
			float due = Time.time + t;
			int i = destroys.FindIndex(d => ReferenceEquals(d.obj, obj));
			if (i < 0) destroys.Add((obj, due));
			else if (due < destroys[i].due) destroys[i] = (obj, due);
		}
		/// <summary>
		/// Objects and components are only marked destroyed and dropped here; their scripts get no
		/// OnDisable or OnDestroy, unlike Unity, which sends both before removing them. Scene
		/// unloads and Single loads also go through this path.
		/// </summary>
		internal static void destroynow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				foreach (Transform t in g.transform.tree().Reverse())
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) { c.destroyed = true; if (c is MonoBehaviour m) m.routines.Clear(); }
					objects.Remove(t.gameObject);
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				log("destroyed " + g.name);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { destroynow(c.gameObject); return; }
				c.destroyed = true;
				if (c is MonoBehaviour m) m.routines.Clear();
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// Scenes
		internal static void load(string name, LoadSceneMode mode)
		{
			// An unregistered name, or an index that no registered scene has, throws
			// ArgumentException at once in this stub, unlike Unity, which logs an error and loads
			// nothing.
			if (name == null || !builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			if (mode == LoadSceneMode.Single) { loads.RemoveAll(l => l.mode == LoadSceneMode.Single); loads.Insert(0, (name, mode)); }
			else if (!loads.Contains((name, mode))) loads.Add((name, mode));
		}
		internal static void unload(string name)
		{
			if (!loaded.Remove(name)) return;
			foreach (GameObject g in objects.Where(o => o.scene == name && o.transform.parent == null).ToList()) destroynow(g);
			log("scene unloaded " + name);
		}
		/// <summary>Loads a scene at once (the host's first scene).</summary>
		public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
		{
			load(name, mode);
			doloads();
		}
		static void doloads()
		{
			while (loads.Count > 0)
			{
				var (name, mode) = loads[0];
				loads.RemoveAt(0);
				if (mode == LoadSceneMode.Single)
				{
					foreach (string s in loaded.ToList()) { loaded.Remove(s); log("scene unloaded " + s); }
					foreach (GameObject g in objects.Where(o => o.scene != keptscene && o.transform.parent == null).ToList()) destroynow(g);
					destroys.RemoveAll(d => d.obj.destroyed);
					activescene = name;
				}
				loaded.Add(name);
				var before = new HashSet<GameObject>(objects);
				buildingscene = name;
				deferring = true;
				try { builders[name].build(); }
				finally { deferring = false; buildingscene = null; }
				log("scene loaded " + name);
				foreach (GameObject g in objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList())
					if (!g.destroyed) wake(g);
			}
		}

		// Coroutines
		internal static Coroutine startroutine(MonoBehaviour b, IEnumerator e, string name)
		{
			var c = new Coroutine { routine = e, name = name };
			b.routines.Add(c);
			advance(b, c);
			return c;
		}
		static void advance(MonoBehaviour b, Coroutine c)
		{
			c.until = -1; c.endofframe = false; c.inner = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { fail(b, "coroutine", e); more = false; }
			if (!more) { c.done = true; b.routines.Remove(c); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) c.endofframe = true;
			else if (y is Coroutine inner) c.inner = inner;
			else if (y is IEnumerator ie) c.inner = startroutine(b, ie, null);
		}
		static void runroutines(bool endofframe)
		{
			foreach (MonoBehaviour b in behaviours())
				foreach (Coroutine c in b.routines.ToList())
				{
					if (b.destroyed || !b.gameObject.activeInHierarchy || c.done || !b.routines.Contains(c)) continue;
					if (c.endofframe != endofframe) continue;
					if (c.inner != null && !c.inner.done) continue;
					if (c.until >= 0 && Time.time < c.until) continue;
					advance(b, c);
				}
		}

		static List<MonoBehaviour> behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToList())
				foreach (Component c in g.components)
					if (c is MonoBehaviour m) list.Add(m);
			return list;
		}
		static bool runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }
		static void starts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour m in behaviours())
					if (!m.started && m.awoken && runs(m)) { m.started = true; any = true; send(m, "Start"); }
			}
		}
		static void each(string name)
		{
			foreach (MonoBehaviour m in behaviours())
				if (m.started && runs(m)) send(m, name);
		}

		/// <summary>The physics step (FixedUpdate's partner); the physics stand-in sets it.</summary>
		public static Action physicsstep;

		/// <summary>Runs one frame: starts, fixed steps with physics, Update, coroutines, end of frame, destroys, scene loads.</summary>
		public static void Step()
		{
			frame++;
			Time.advance();
			starts();
			fixedaccum += Time.deltaTime;
			while (fixedaccum >= Time.fixedDeltaTime - 1e-6)
			{
				fixedaccum -= Time.fixedDeltaTime;
				Time.infixed = true;
				try { each("FixedUpdate"); physicsstep?.Invoke(); }
				finally { Time.infixed = false; }
				starts();
			}
			each("Update");
			runroutines(false);
			each("LateUpdate");
			runroutines(true);
			foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-6).ToList())
			{
				destroys.Remove(d);
				destroynow(d.obj);
			}
			destroys.RemoveAll(d => d.obj.destroyed);
			doloads();
			Input.endframe();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Unity's default fixed timestep is 0.02 seconds. This stub starts at 1/60, so at
		/// timeScale 1 each Step runs exactly one FixedUpdate: 1/60 is added to the accumulator,
		/// and the loop runs while it is at least 1/60 minus 1e-6.
		/// </summary>
		public static float fixedDeltaTime = 1f / 60;
		public static float timeScale = 1;
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static bool infixed;
		static float scaled;
		public static float deltaTime { get { return infixed ? fixedDeltaTime : scaled; } }
		internal static void reset() { timeScale = 1; unscaledDeltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0; scaled = 0; infixed = false; }
		internal static void advance()
		{
			// Each frame here lasts exactly 1/60 second of unscaled time, while Unity measures the
			// real time that passed, so time and deltaTime repeat exactly from run to run.
			unscaledDeltaTime = 1f / 60;
			scaled = unscaledDeltaTime * timeScale;
			time += scaled;
			unscaledTime += unscaledDeltaTime;
			frameCount++;
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static Vector3 mouse, mousebefore;
		/// <summary>The host sets the keys held and the mouse for the coming frame.</summary>
		public static void SetKeys(IEnumerable<KeyCode> held, Vector3 mousePos)
		{
			now = new HashSet<KeyCode>(held);
			mouse = mousePos;
		}
		internal static void endframe() { before = new HashSet<KeyCode>(now); mousebefore = mouse; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKey(KeyCode k) { return now.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return now.Contains(k) && !before.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !now.Contains(k) && before.Contains(k); }
		public static bool GetKeyDown(string k) { return GetKeyDown(code(k)); }
		static KeyCode code(string k)
		{
			switch (k)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "space": return KeyCode.Space;
				// Only KeyCode names, single digits and the five words above are accepted. A Unity
				// key name such as "left shift" makes Enum.Parse throw here, while Unity maps it
				// to its key.
				default: return (KeyCode)Enum.Parse(typeof(KeyCode), k.Length == 1 && char.IsDigit(k[0]) ? "Alpha" + k : k, true);
			}
		}
		/// <summary>"Mouse X"/"Mouse Y": the mouse's move since the last frame (a tenth per pixel).</summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return (mouse.x - mousebefore.x) * 0.1f;
			if (axis == "Mouse Y") return (mouse.y - mousebefore.y) * 0.1f;
			// Every other axis, Horizontal and Vertical included, reads 0 in this stub, whereas
			// Unity reads the axes set in its Input Manager and throws ArgumentException for a
			// name it does not define.
			return 0;
		}
	}

	/// <summary>
	/// The members take the default values 0, 1, 2 and on in order, not Unity's numbers (Unity's
	/// Space is 32), so casts between KeyCode and int give other results than in Unity.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftBracket, RightBracket,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Mouse0, Mouse1
	}

	public static class Application
	{
		/// <summary>
		/// This is a fixed folder under the system temp path, unlike Unity's per-platform path
		/// built from the company and product names.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-save");
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static int loadedLevel { get { return Engine.sceneindex(Engine.activescene); } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720, while Unity reports the size of the actual window or
		/// display.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		/// <summary>
		/// This is a plain field: setting it has no effect, while Unity locks or confines the
		/// system cursor.
		/// </summary>
		public static CursorLockMode lockState;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get { return name != null && Engine.loaded.Contains(name); } }
	}
	public static class SceneManager
	{
		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Engine.load(name, mode); }
		public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) { Engine.load(Engine.scenename(index), mode); }
		public static bool UnloadScene(string name) { Engine.unload(name); return true; }
		/// <summary>
		/// This always returns a Scene carrying the given name, even when no such scene is
		/// registered or loaded, where Unity returns an invalid Scene; isLoaded still reads false
		/// in that case.
		/// </summary>
		public static Scene GetSceneByName(string name) { return new Scene { name = name }; }
	}
}
