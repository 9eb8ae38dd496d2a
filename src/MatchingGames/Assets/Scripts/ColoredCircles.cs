/*
 * Holds the circle sequences that CountAndColorizeGenericGame reads from each item.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;

public class ColoredCircles : MonoBehaviour
{

    public ObjectSequence[] circles;
}
