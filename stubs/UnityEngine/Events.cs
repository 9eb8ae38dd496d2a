// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI, UnityEngine.Rendering and UnityEngine.SceneManagement.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI {
	/// <summary>
	/// This stub's Button handles no pointer input, unlike Unity's, which invokes onClick when it
	/// is clicked.
	/// </summary>
	public class Button : MonoBehaviour {
		readonly Events.UnityEvent clicked = new Events.UnityEvent();
		public Events.UnityEvent onClick { get { return clicked; } }
	}

	public class Toggle : MonoBehaviour {
		public bool isOn { get; set; }
	}

	public class InputField : MonoBehaviour {
		public string text { get; set; }
	}
}

namespace UnityEngine.Rendering {
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		static Scene active;
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		// Loads at the end of the frame: the scene's objects go, `sceneName` becomes active and sceneLoaded lets the host build it.
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

		internal static void Reset(string sceneName) { sceneLoaded = null; active = new Scene { name = sceneName }; }

		internal static void Loaded(string sceneName) {
			active = new Scene { name = sceneName };
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}
	}
}
