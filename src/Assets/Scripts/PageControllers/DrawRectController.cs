using UnityEngine;

// A rectangle drawn on the page, that AreaTypePanel shows the settings of.
public class DrawRectController : MonoBehaviour {
}
