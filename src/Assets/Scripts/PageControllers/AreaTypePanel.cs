/*
 * Panel for a drawn rectangle. Show stores the rect and reveals the root, the toggles choose game
 * or image, and two input fields give image names. The remove button raises OnDrawRectRemove with
 * the rect and the current AreaHandler, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AreaTypePanel : MonoBehaviour {

    public GameObject _root;
    public Button _removeButton;
    public Toggle _gameToggle;
    public Toggle _imageToggle;
    public InputField[] _imageFields;
    public PageAreaType pageAreaType;

    private DrawRectController _drawRect;
    public AreaHandler _areaHandler;

    public event UnityAction<DrawRectController, AreaHandler> OnDrawRectRemove;

    public void Start() {
        _removeButton.onClick.AddListener(RemoveRect);
    }

    /// <summary>
    /// Does nothing until Show has supplied a rect.
    /// </summary>
    private void RemoveRect() {
        if (_drawRect != null) {
            if (OnDrawRectRemove != null) {
                OnDrawRectRemove(_drawRect, _areaHandler);
            }
            
            Hide();
        }
    }

    public PageAreaType GetAreaType() {
        // The game toggle decides on its own; any other state, including both toggles off, counts
        // as IMAGE. The result is also cached in pageAreaType.
        pageAreaType = _gameToggle.isOn ? PageAreaType.GAME : PageAreaType.IMAGE;
        return pageAreaType;
    }

    public string[] GetImages() {
        // Requires at least two input fields; only the first two are read.
        return new string[] { _imageFields[0].text, _imageFields[1].text };
    }

    public void Show(DrawRectController rect) {
        _drawRect = rect;
        _root.SetActive(true);
    }

    public void Hide() {
        _root.SetActive(false);
    }
}
