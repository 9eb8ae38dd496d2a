/*
 * Holds the word that a rebus row's letters must spell.
 */
using UnityEngine;
using System;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class RowWord : MonoBehaviour {

	public string word = String.Empty;
}
