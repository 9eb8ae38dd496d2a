/*
 * Lists the letter sequences of an item that count as correct taps.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;

public class GoodLetters : MonoBehaviour
{
    public List<ObjectSequence> goodLetters;
}
