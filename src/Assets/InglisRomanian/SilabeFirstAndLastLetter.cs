/*
 * Per-word answer data: syllable count and the expected first and last letters.
 */
using UnityEngine;

public class SilabeFirstAndLastLetter : MonoBehaviour
{
    public int numberOfSilabes = 1;
    public string firstLetter = "a";
    public string lastLetter = "b";
}
