// Stand-in of the Unity engine (not the engine): objects, components, transforms and the messages
// the scripts receive. Only what src/ and the example call; no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World, Self }
	public enum HideFlags { None }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string myname = "";
		public virtual string name { get { return myname; } set { myname = value; } }

		static bool dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (dead(a) || dead(b)) return dead(a) && dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !dead(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// ToString returns only the name in this stub, while Unity's Object.ToString adds the type
		/// name in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.instantiate(original, position, rotation); }
		public static void Destroy(Object obj, float t = 0) { Engine.destroy(obj, t); }
		public static void DestroyObject(Object obj, float t = 0) { Engine.destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.setscene(Engine.keptscene);
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only the components of active objects are searched, so asking for GameObject gives
			// an empty array in this stub, unlike Unity, which returns the active GameObjects
			// themselves.
			var found = Engine.live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToList();
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal string scene;
		internal bool isprefab;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.attach(this);
			components.Add(transform);
			Engine.register(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.deferring) Engine.wake(this);
			if (was && !activeInHierarchy) Engine.sleep(this);
		}
		internal void setscene(string s)
		{
			scene = s;
			foreach (Transform c in transform.children) c.gameObject.setscene(s);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.attach(this);
			Engine.serializeddefaults(c);
			components.Add(c);
			if (!Engine.deferring && !isprefab && activeInHierarchy) Engine.wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject r = Find(parts[0]);
				Transform t = r == null ? null : r.transform.Find(string.Join("/", parts.Skip(1)));
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Engine.live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		GameObject owner;
		internal virtual void attach(GameObject g) { owner = g; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				// Setting enabled to false sends no message in this stub, unlike Unity, which
				// calls OnDisable on the behaviour.
				if (value && gameObject.activeInHierarchy && this is MonoBehaviour m && m.awoken) Engine.send(m, "OnEnable");
			}
		}
		public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal float until = -1;
		internal bool endofframe, done;
		internal Coroutine inner;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.message(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.startroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
		/// <summary>Calls the named method after this many seconds of game time.</summary>
		public void Invoke(string methodName, float time) { StartCoroutine(later(methodName, time)); }
		IEnumerator later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.message(GetType(), methodName).Invoke(this, null);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform myparent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> tree()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform t in c.tree()) yield return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform parent { get { return myparent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scl = lossyScale;
			Quaternion rot = rotation;
			if (myparent != null) myparent.children.Remove(this);
			myparent = p;
			if (p != null)
			{
				p.children.Add(this);
				if (p.gameObject.scene != gameObject.scene) gameObject.setscene(p.gameObject.scene);
			}
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(div(scl.x, ps.x), div(scl.y, ps.y), div(scl.z, ps.z));
		}
		static float div(float a, float b) { return b == 0 ? a : a / b; }
		public Transform root { get { return myparent == null ? this : myparent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public bool IsChildOf(Transform p) { return this == p || (myparent != null && myparent.IsChildOf(p)); }

		public Vector3 position
		{
			get { return myparent == null ? localPosition : myparent.TransformPoint(localPosition); }
			set { localPosition = myparent == null ? value : myparent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return myparent == null ? localRotation : myparent.rotation * localRotation; }
			set { localRotation = myparent == null ? value : Quaternion.Inverse(myparent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return myparent == null ? localScale : Vector3.Scale(myparent.lossyScale, localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localPosition + localRotation * Vector3.Scale(localScale, p);
			return myparent == null ? w : myparent.TransformPoint(w);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 l = (myparent == null ? w : myparent.InverseTransformPoint(w)) - localPosition;
			l = Quaternion.Inverse(localRotation) * l;
			return new Vector3(div(l.x, localScale.x), div(l.y, localScale.y), div(l.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }

		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.World ? v : TransformDirection(v); }
		public void Translate(float x, float y, float z, Space space = Space.Self) { Translate(new Vector3(x, y, z), space); }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space space)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space space = Space.Self) { Rotate(new Vector3(x, y, z), space); }
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 up)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, up);
		}
	}
}
