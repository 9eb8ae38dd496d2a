using EduUtils.Interface.Navigation;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's scene is one for the whole process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds, in code, the named objects that a test's scene holds.
static class Build {
	// A new world whose active scene is `scene`.
	public static void World(string scene = "Game") { Host.Reset(scene); }

	public static GameObject Obj(string name, Transform parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	// An ObjectSequence with one child of each name.
	public static ObjectSequence Seq(string name, Transform parent, params string[] childNames) {
		var seq = Add<ObjectSequence>(name, parent);
		// children[i] is made from childNames[i], in order.
		seq.children = System.Array.ConvertAll(childNames, c => Obj(c, seq.transform));
		return seq;
	}

	// A goodFX prefab: a ParticleSystemCleaner with a particle system of `seconds`.
	public static ParticleSystemCleaner FX(float seconds = 0.5f) {
		GameObject go = Host.Prefab(new GameObject("FX"));
		// The duration sets when the cleaner reports done: at 0.3 s it is not done at 0.2 s.
		go.AddComponent<ParticleSystem>().duration = seconds;
		return go.AddComponent<ParticleSystemCleaner>();
	}

	/// <summary>
	/// At 1000 Hz mono, samples = seconds × 1000, so 0.2 s gives 200.
	/// </summary>
	public static AudioClip Clip(float seconds = 0.2f) { return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false); }

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }

	public static void Click(params GameObject[] objects) { foreach (GameObject go in objects) Host.Click(go); }
	/// <summary>
	/// Components are clicked through their game objects.
	/// </summary>
	public static void Click(params Component[] parts) { foreach (Component c in parts) Host.Click(c.gameObject); }
}
