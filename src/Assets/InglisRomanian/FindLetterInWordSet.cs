/*
 * Holds one round's inspector data: voice clips, target letter, word items, clickable boxes,
 * relisten buttons.
 */
using UnityEngine;
using EduUtils.Visual;

public class FindLetterInWordSet : MonoBehaviour
{
    public AudioClip[] requirementClips;
    public ObjectSequence letterSequence;
    public ObjectSequence[] itemSequences;
    public GameObject[] boxes;
    public GameObject[] reListenButtons;
}
