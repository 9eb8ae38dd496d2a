// Stand-in for Unity's player loop: the host (a test or the example) runs frames, clicks objects and loads scenes through it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 0.02f;

		internal class Routine { public MonoBehaviour owner; public IEnumerator root; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float resumeAt; public int resumeFrame; }
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> coroutines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static string pendingScene;
		internal static int frame, scriptDepth;

		public static bool HasQuit { get; internal set; }

		// Starts a new world: no objects, time at zero, `scene` active.
		public static void Reset(string scene = "Main") {
			foreach (GameObject go in objects.ToList()) Kill(go);
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			pendingScene = null; frame = scriptDepth = 0; HasQuit = false;
			Time.time = 0f;
			SceneManager.Reset(scene);
		}

		// Runs frames of FrameTime for the given time.
		public static void Run(float seconds) {
			for (int n = System.Math.Max(1, (int)System.Math.Round(seconds / FrameTime)); n > 0 && !HasQuit; n--) Step();
		}

		/// <summary>
		/// Every frame is exactly FrameTime long, so Time.time is frame × 0.02, unlike Unity, where
		/// time advances by each frame's real duration.
		/// </summary>
		static void Step() {
			frame++;
			Time.time = frame * FrameTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.awoken && b.gameObject.activeInHierarchy && !b.destroyed) b.Awaken(true);
			foreach (MonoBehaviour b in live)
				if (b.awoken && !b.started && b.gameObject.activeInHierarchy && !b.destroyed) b.Begin();
			foreach (MonoBehaviour b in live)
				if (b.started && b.gameObject.activeInHierarchy && !b.destroyed) b.Call("Update");
			foreach (Routine r in coroutines.ToList())
				if (coroutines.Contains(r) && frame >= r.resumeFrame && Time.time >= r.resumeAt - 0.0001f) Advance(r);
			foreach (Invocation i in invokes.ToList()) {
				if (!invokes.Contains(i) || Time.time < i.at - 0.0001f) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += i.rate;
				if (!i.owner.destroyed) i.owner.Call(i.method);
			}
			EndOfFrame();
		}

		static List<MonoBehaviour> Behaviours() { return LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		internal static List<GameObject> LiveObjects() { return objects.ToList(); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var r = new Routine { owner = owner, root = routine };
			r.stack.Push(routine);
			coroutines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r) {
			while (true) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { coroutines.Remove(r); return; }
				IEnumerator top = r.stack.Peek();
				bool more;
				scriptDepth++;
				try { more = top.MoveNext(); } finally { scriptDepth--; }
				if (!more) {
					r.stack.Pop();
					if (r.stack.Count == 0) { coroutines.Remove(r); return; }
					continue;
				}
				if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.resumeFrame = frame + 1;
				r.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
				return;
			}
		}

		static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject go) Kill(go);
				else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject go in LiveObjects().Where(g => !g.transform.root.gameObject.keptOnLoad)) Kill(go);
				SceneManager.Loaded(scene);
			}
		}

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) Kill(child.gameObject);
			objects.Remove(go);
			coroutines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
			invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, go));
		}

		// A prefab: kept out of the scene, so it gets no messages; its clones run.
		public static GameObject Prefab(GameObject go) {
			go.isPrefab = true;
			return go;
		}

		// The active object of that name, as the host's pointer would find it.
		public static GameObject Find(string name) {
			return LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		// A click of the pointer on the object: down, up, then up-as-button, within one frame.
		public static void Click(GameObject go) {
			go.SendMessage("OnMouseDown");
			go.SendMessage("OnMouseUp");
			go.SendMessage("OnMouseUpAsButton");
			EndOfFrame();
		}

		// The pointer moves over the object (enter, over) or off it (exit).
		public static void Hover(GameObject go, bool over) {
			if (over) { go.SendMessage("OnMouseEnter"); go.SendMessage("OnMouseOver"); }
			else go.SendMessage("OnMouseExit");
			EndOfFrame();
		}

		public static void MovePointer(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
	}
}
