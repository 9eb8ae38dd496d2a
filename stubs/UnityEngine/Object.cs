// Stand-in for Unity's UnityEngine: objects, components and their hierarchy, run by Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's object model. GameObjects register with Host and keep a component list
	/// whose first entry is their Transform. Scripts are run by reflected method calls.
	/// Destruction, coroutines and delayed calls are handed to Host's lists.
	/// </summary>
	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return id; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.AwakeTree();
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var clone = new GameObject(source.name, source.activeSelf);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
				map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
			foreach (Transform child in source.transform)
				Clone(child.gameObject, clone.transform, map);
			return clone;
		}

		// Copies what Unity serializes: public and [SerializeField] fields of scripts, all state of the engine's own components
		// but a script's Awake/Start flags, so that a clone of a running object starts afresh;
		// references into the copied tree point into the clone.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					else if (value is Object[] array && !engine) {
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						value = copy;
					}
					f.SetValue(to, value);
				}
			}
		}

		public static void Destroy(Object obj) {
			if (!IsNull(obj)) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Host.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad, isPrefab;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool active) {
			this.name = name;
			this.active = active;
			Attach(new Transform(), false);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Unity calls OnEnable and OnDisable on the scripts when an object is switched on or
			// off; this stub calls neither and only wakes scripts that have not yet woken.
			active = value;
			if (value) AwakeTree();
		}

		internal void AwakeTree() {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Awaken();
			foreach (Transform child in transform) child.gameObject.AwakeTree();
		}

		internal Component Attach(Component c, bool awake) {
			c.owner = this;
			components.Add(c);
			if (awake && activeInHierarchy && c is MonoBehaviour b) b.Awaken();
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)Attach((Component)Activator.CreateInstance(typeof(T), true), true);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() {
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Calls the named method on each script of an active object, as the engine does with its messages.
		public void SendMessage(string methodName) {
			// A script without the named method is passed over silently, while Unity's default
			// RequireReceiver logs an error when no script has it.
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (b.gameObject != null) b.Call(methodName);
		}
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		internal Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Unity derives a child's world rotation from its parent's; here rotation is stored on
		/// each transform and does not change when the parent turns.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// World position is the parent's position plus localPosition, ignoring the parent's
		/// rotation and scale, which Unity applies.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal object Call(string methodName) {
			var key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return null;
			Host.scriptDepth++;
			try { return m.Invoke(this, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			finally { Host.scriptDepth--; }
		}

		// A script that a script adds or activates wakes at once; one that the host builds into a scene wakes, as a loaded
		// scene's objects do, once its fields are set: at the next frame, before any Start.
		internal void Awaken(bool built = false) {
			if (awoken || Host.scriptDepth == 0 && !built) return;
			awoken = true;
			Call("Awake");
		}

		internal void Begin() {
			started = true;
			if (Call("Start") is IEnumerator routine) StartCoroutine(routine);
		}

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.root == routine); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}
}
