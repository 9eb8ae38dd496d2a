/*
 * Scene-picker label. Its TextMesh text names a scene, and its first child turns red when that
 * scene is the selected game. Clicking it records the scene and loads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTestingScene : MonoBehaviour {
    string sceneName = string.Empty;
    // Use this for initialization
    void Start() {
        sceneName = gameObject.GetComponent<TextMesh>().text;

        if(sceneName == LoadHelper.selectedGameName) {
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        }

    }

    /// <summary>
    /// Unity only sends OnMouseDown to an object that has a collider.
    /// </summary>
    private void OnMouseDown() {
        LoadHelper.selectedGameName = sceneName;
        SceneManager.LoadScene(sceneName);
    }

}
