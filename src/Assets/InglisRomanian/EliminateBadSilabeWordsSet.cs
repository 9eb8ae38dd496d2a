/*
 * Holds one round's inspector data: voice clips, reference number, word items, relisten buttons.
 */
using UnityEngine;
using EduUtils.Visual;

public class EliminateBadSilabeWordsSet : MonoBehaviour
{
    public AudioClip[] requirementClips;
    public ObjectSequence numberSequence;
    public ObjectSequence[] itemSequences;
    public GameObject[] reListenButtons;
}
