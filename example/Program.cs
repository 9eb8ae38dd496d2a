// The start: does the host's part of Unity. It builds in code the objects of each scene it loads, runs frames,
// and reads commands on its standard input: click NAME, wait SECONDS, show NAME, quit.
using System;
using System.Globalization;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program {
	static void Main() {
		// Reset clears every sceneLoaded subscriber, so the handler must be added after it. Reset
		// raises no sceneLoaded itself, so Menu is built by the direct Load call.
		Host.Reset("Menu");
		SceneManager.sceneLoaded += (scene, mode) => Load(scene.name);
		Load("Menu");
		// Runs 0.1 / 0.02 = 5 frames, so Menu's components get Awake, Start and their first
		// Updates before any command is read.
		Host.Run(0.1f);
		string line;
		// The loop ends when the game quits, when input runs out, or on the quit command. An
		// unknown command falls through the switch and is ignored.
		while (!Host.HasQuit && (line = Console.ReadLine()) != null) {
			// Splitting into at most two parts keeps spaces inside the name. "click Fisa1Game1"
			// gives the argument Fisa1Game1, and a bare "wait" gives the argument "".
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
				case "click":
					GameObject target = Host.Find(arg);
					// Find matches only objects active in the hierarchy. Click already ends the
					// frame, which can load a new scene; the extra frame of 0.02 s lets new
					// objects wake and Updates react.
					if (target == null) Console.WriteLine("no active object " + arg);
					else { Host.Click(target); Host.Run(0.02f); }
					break;
				// The invariant culture makes "0.5" parse under any locale. A missing or malformed
				// number throws and ends the program.
				case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show":
					GameObject shown = Host.Find(arg);
					if (shown == null) { Console.WriteLine("no active object " + arg); break; }
					// Lists only direct children whose own active flag is set, whatever their
					// parent's state.
					foreach (Transform child in shown.transform)
						if (child.gameObject.activeSelf) Console.WriteLine("  " + child.name);
					break;
				case "quit": return;
			}
		}
	}

	/// <summary>
	/// The parent is set before SetActive. An object made with active false keeps its whole subtree
	/// out of the hierarchy, so the host does not wake it until it is activated.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	/// <summary>
	/// The object is marked as a prefab, which gets no messages itself. It carries a 0.5 s particle
	/// system, and the game receives its cleaner.
	/// </summary>
	static ParticleSystemCleaner Fx(string name) {
		GameObject go = Host.Prefab(new GameObject(name));
		go.AddComponent<ParticleSystem>().duration = 0.5f;
		return go.AddComponent<ParticleSystemCleaner>();
	}

	/// <summary>
	/// Mono at 8000 samples a second, so 0.3 s gives 2400 samples and a clip length of 0.3 s.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false); }

	/// <summary>
	/// Each child is made under the sequence's transform. Since Awake applies index 0, only the
	/// first name ("Empty") shows at first.
	/// </summary>
	static ObjectSequence Sequence(string name, params string[] children) {
		var seq = Add<ObjectSequence>(name);
		seq.children = Array.ConvertAll(children, c => Obj(c, seq.transform));
		return seq;
	}

	// The objects that each scene holds, set up as the scene sets them.
	static void Load(string scene) {
		// A scene name with no case below is only printed and gets no objects.
		Console.WriteLine("scene: " + scene);
		switch (scene) {
			case "Menu":
				Add<FiseInterface>("FiseInterface")._book = Obj("Book");
				Add<ExitGame>("ExitGame");
				var entry = Add<TextMesh>("Fisa1Game1");
				entry.text = "Fisa1Game1";
				entry.gameObject.AddComponent<LoadTestingScene>();
				Add<SpriteRenderer>("Mark", entry.transform);
				break;
			case "VirtualRevista":
				Add<Camera>("Camera");
				var panel = Add<AreaTypePanel>("AreaTypePanel");
				// PanelRoot starts inactive, so the controls built under it are hidden and do not
				// wake until it is shown.
				panel._root = Obj("PanelRoot", panel.transform, false);
				panel._removeButton = Add<Button>("Remove", panel._root.transform);
				panel._gameToggle = Add<Toggle>("GameToggle", panel._root.transform);
				panel._imageToggle = Add<Toggle>("ImageToggle", panel._root.transform);
				panel._imageFields = new[] { Add<InputField>("LeftImage", panel._root.transform), Add<InputField>("RightImage", panel._root.transform) };
				PageController.Instance.LoadPageMetadata(0);
				break;
			case "Intro":
				var intro = Add<Intro>("Intro");
				intro._continueButton = Obj("Continue");
				intro._leftImageRenderer = Add<SpriteRenderer>("LeftImage");
				intro._rightImageRenderer = Add<SpriteRenderer>("RightImage");
				break;
			case "Fisa1Game1":
				var game = Add<FindRightSentencesGenericGame>("Game");
				game.sentences = new[] { Obj("Good1"), Obj("Bad1"), Obj("Good2") };
				// Each sentence gets a child named Check that starts hidden.
				foreach (GameObject sentence in game.sentences) Obj("Check", sentence.transform, false);
				game.goodFX = Fx("GoodFX");
				game.goodFXClip = Clip("good", 0.3f);
				game.badFXClip = Clip("bad", 0.3f);
				var overlay = Add<IntroForTesting>("IntroForTesting");
				overlay.spriteRenderer = overlay.gameObject.AddComponent<SpriteRenderer>();
				overlay.skipButton = Obj("Skip", overlay.transform);
				overlay.skipButtonSpriteRenderer = overlay.skipButton.AddComponent<SpriteRenderer>();
				break;
			case "Outro":
				var outro = Add<Outro>("Outro");
				// Three sequences, each starting on Empty with Full as its second child.
				outro.starSequence = new[] { Sequence("Star1", "Empty", "Full"), Sequence("Star2", "Empty", "Full"), Sequence("Star3", "Empty", "Full") };
				outro.starsFX = Fx("StarsFX");
				outro.starFXClip = Clip("star", 0.3f);
				outro.reloadButton = Obj("Reload");
				outro.nextButton = Obj("Next");
				break;
		}
	}
}
