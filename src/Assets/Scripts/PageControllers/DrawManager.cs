using UnityEngine;

public class DrawManager : MonoBehaviour {
    // On while areas are being drawn on the page.
    public static bool isEnabled;
}
