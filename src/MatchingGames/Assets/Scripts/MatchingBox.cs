/*
 * Names the word object that counts as a sentence's correct match.
 */
using UnityEngine;
using EduUtils;


public class MatchingBox : MonoBehaviour
{

    public GameObject macthingBox;
}
