using UnityEngine;
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation {
	// Loads the scenes, one at a time, and remembers the scene it left; kept for the whole run.
	public class Navigator : MonoBehaviour {
		private static Navigator instance;

		public bool isLoading;
		public string previouseScene;

		public static Navigator getInstance() {
			if (instance == null) {
				GameObject go = new GameObject("Navigator");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Navigator>();
				SceneManager.sceneLoaded += instance.OnSceneLoaded;
			}
			return instance;
		}

		public void LoadLevel(string sceneName) {
			if (isLoading) {
				return;
			}
			previouseScene = SceneManager.GetActiveScene().name;
			isLoading = true;
			SceneManager.LoadScene(sceneName);
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
			isLoading = false;
		}
	}
}
