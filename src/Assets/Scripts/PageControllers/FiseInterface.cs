/*
 * Makes the book object a button that loads the VirtualRevista scene when clicked.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface.Navigation;

public class FiseInterface : MonoBehaviour {

    public GameObject _book;

    public void Start() {
        _book.GetOrAddComponent<MouseEventSystem>().MouseEvent += InterfaceBookClick;
    }

    private void InterfaceBookClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.CLICK) {
            // Ignores further clicks while a load is already running.
            if (Navigator.getInstance().isLoading)
                return;

            Navigator.getInstance().LoadLevel("VirtualRevista");
        }
    }
}
