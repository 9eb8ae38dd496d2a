/*
 * Lazily created singleton that builds a page's clickable areas from JSON resources.
 * LoadPageMetadata loads GameJSONData/Page{n}, destroys the existing AreaHandlers and creates one
 * handler per parsed definition. It listens for game clicks, which store the choice in LoadHelper
 * and load the Intro scene.
 */
using UnityEngine;
using EduUtils.Events;

public class PageController : MonoBehaviour {
    [ReadOnly]
    public TextAsset _jsonFile;
    public bool blockMouseEvents;

    private static PageController instance;

    [ReadOnly]
    public AreaHandler[] _areaHandlers;

    /// <summary>
    /// On first access this creates a PAGE_JSON_LOADER object to host the instance.
    /// </summary>
    public static PageController Instance {
        get {
            if (instance == null) {
                GameObject go = new GameObject("PAGE_JSON_LOADER");
                instance = go.AddComponent<PageController>();
            }

            return instance;
        }
    }

    public void Clear() {
    }


    public bool LoadPageMetadata(int pageNumber) {
        string path = string.Format("GameJSONData/Page{0}", pageNumber);

        _jsonFile = Resources.Load<TextAsset>(path);
        if (_jsonFile != null) {
            // Destroy is deferred to the end of the frame, so the old and new handlers coexist
            // until then.
            AreaHandler[] _oldHandlers = FindObjectsOfType<AreaHandler>();
            if (_oldHandlers.Length > 0) {
                foreach (var oldHandler in _oldHandlers) {
                    Destroy(oldHandler.gameObject);
                }
            }

            // JsonUtility fills fields by name, so the JSON needs an areaDefinitions array shaped
            // like PageAreaDefinition.
            PageAreaJsonHelper helper = JsonUtility.FromJson<PageAreaJsonHelper>(_jsonFile.text);
            _areaHandlers = new AreaHandler[helper.areaDefinitions.Length];
            Debug.Log(_areaHandlers.Length);
            for (int i = 0; i < helper.areaDefinitions.Length; i++) {
                PageAreaDefinition definition = helper.areaDefinitions[i];
                GameObject top = new GameObject("AreaHandler");
                AreaHandler _handler = top.AddComponent<AreaHandler>();
                // Passes the zero-based i; Init stores i + 1, so the third area gets index 3.
                _handler.Init(definition, pageNumber, i);
                // Only game clicks are subscribed here.
                _handler.OnGameCLick += OnGameClick;
                _areaHandlers[i] = _handler;
            }

            return true;
        }

        // A missing file returns false and leaves any existing handlers in place.
        Debug.LogError("jsonFile not found!");
        return false;
    }

    private void OnGameClick(string gameName, string leftImage, string rightImage) {
        LoadHelper.selectedGameName = gameName;
        LoadHelper._leftImage = leftImage;
        LoadHelper._rightImage = rightImage;
        EduUtils.Interface.Navigation.Navigator.getInstance().LoadLevel("Intro");
    }
}
