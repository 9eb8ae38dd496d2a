/*
 * Gives a letter slot the square object that the syllable game blinks.
 */
using UnityEngine;

public class BlinkingSquareController : MonoBehaviour
{
    public GameObject blinkingSquare;
}
