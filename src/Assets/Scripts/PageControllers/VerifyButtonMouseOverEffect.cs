/*
 * Dims this sprite to alphaLevel while the mouse is over it and restores full opacity on exit;
 * mouse events need a collider on the object.
 */
using UnityEngine;

public class VerifyButtonMouseOverEffect : MonoBehaviour {

    private SpriteRenderer spriteRenderer;
    public float alphaLevel = 0.9f;

    void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnMouseEnter() {
        Color c = spriteRenderer.color;
        c.a = alphaLevel;
        spriteRenderer.color = c;
    }

    void OnMouseExit() {
        Color c = spriteRenderer.color;
        c.a = 1f;
        spriteRenderer.color = c;
    }
}
