/*
 * Pairs top boxes with bottom boxes, both being ObjectSequence objects. Top boxes take clicks on
 * themselves, while bottom boxes take clicks on their current child and resolve to the parent
 * sequence. A selected box shows index 1 on the inner sequence of its current child, and a
 * deselected one goes back to 0. When both sides are selected, CheckMatch compares them. A match
 * unhooks both boxes, plays effects and locks clicks until the top effect finishes. A miss is
 * scored once per distinct pair and then clears the selection. The game ends when goodMatches
 * reaches the box count of the side chosen by checkByTopBoxes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;

public class ObjectColorMatch : EduUtils.Interface.StarsMainGameScript<string>
{
	public EduUtils.Visual.ParticleSystemCleaner starsFX;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;

	public ObjectSequence[] topBoxes;
	public ObjectSequence[] bottomBoxes;

	/// <summary>
	/// The selected top box and bottom box, each null until picked; CheckMatch acts only when both
	/// are set.
	/// </summary>
	private ObjectSequence _selectedTopBox;
	private ObjectSequence _selectedBottomBox;

	/// <summary>
	/// The bottom box's overlay child currently shown, kept so it can be hidden again.
	/// </summary>
	private GameObject _overlay;
	public bool checkMatchingByName;

	//Win by matching all top boxes, or bottom boxes
	public bool checkByTopBoxes = true;
	private bool canClick = true;

	EduUtils.Sound.SoundClip goodFXSoundClip;
	EduUtils.Sound.SoundClip badFXSoundClip;

	/// <summary>
	/// Missed pairs stored flat as bottom, top, bottom, top, so each pair fills two slots.
	/// </summary>
	private List<object> _selectedMatches = new List<object>();

	int goodMatches = 0;

	public void Start()
	{
		EduUtils.Sound.SoundManager.reset();

		goodFXSoundClip = EduUtils.Sound.SoundManager.getInstance().addSound(goodFXClip);
		badFXSoundClip = EduUtils.Sound.SoundManager.getInstance().addSound(badFXClip);

		for (int i = 0; i < topBoxes.Length; i++) {
			topBoxes[i].gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate (OnTopBoxClick);
		}
		for (int i = 0; i < bottomBoxes.Length; i++) {
			bottomBoxes[i].CurrentChild.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(OnBottomBoxClick);
		}
		// The first question is registered here; later ones are registered in CheckMatch after
		// each match.
		RegisterQuestion();
	}

	private void OnBottomBoxClick(ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.ClickDown && canClick) {
			if (_selectedBottomBox != null) {
				_selectedBottomBox.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
			}

			// The click arrives from the bottom box's current child, so the selection climbs to
			// the parent to get the bottom box sequence itself.
			_selectedBottomBox = target.transform.parent.GetComponent<ObjectSequence>();
			_selectedBottomBox.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);

			if (_overlay != null) {
				_overlay.SetActive (false);
			}
			// The clicked child's third child acts as the overlay while that bottom box is
			// selected.
			_overlay = target.transform.GetChild (2).gameObject;
			_overlay.SetActive (true);

			CheckMatch ();
		}
	}

	private void OnTopBoxClick(ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.ClickDown && canClick) {
			if (_selectedTopBox != null) {
				_selectedTopBox.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
			}

			_selectedTopBox = target;
			_selectedTopBox.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
			CheckMatch ();
		}
	}

	void CheckMatch()
	{
		if (_selectedBottomBox != null && _selectedTopBox != null) {
			// The order bottom then top matches the order in which pairs are appended below, so
			// SequenceEqual compares like with like.
			object[] tempSelectedMatches = new object[]{ _selectedBottomBox, _selectedTopBox };

			if (BoxesMatch ()) {
				_selectedTopBox.gameObject.GetComponent<SequenceMouseEvent> ().MouseEvent -= new GenericMouseEvent<ObjectSequence>.MouseDelegate (OnTopBoxClick);
				_selectedBottomBox.CurrentChild.GetComponent<SequenceMouseEvent>().MouseEvent -= new GenericMouseEvent<ObjectSequence>.MouseDelegate(OnBottomBoxClick);

				if (_overlay != null) {
					_overlay.SetActive (false);
					_overlay = null;
				} else {
					// With no overlay reference, the bottom box's third child is hidden directly.
					_selectedBottomBox.transform.GetChild(2).gameObject.SetActive(false);
				}

				// Only the top box's effect carries the callback, so completion runs once per
				// match.
				Instantiate(starsFX, _selectedTopBox.transform.position, Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(ObjectColorMatch_ParticleSystemDone);
				Instantiate(starsFX, _selectedBottomBox.transform.position, Quaternion.identity);

				RegisterAnswer(_selectedTopBox.CurrentChild.name, true);
				RegisterQuestion();

				_selectedBottomBox = null;
				_selectedTopBox = null;

				goodFXSoundClip.Play();

				// Clicks stay closed until ObjectColorMatch_ParticleSystemDone reopens them or
				// ends the game.
				canClick = false;

				goodMatches++;

				// Clearing the history after a match means a pair missed earlier is scored again
				// if it is tried again.
				_selectedMatches = new List<object>();

				Debug.Log("Good!");
			} 
			else {
				//if the player has already chosen these two, no need to anything
				for (int i = 0; i < _selectedMatches.Count; i += 2)
				{
					// For example, with the history [B1, T1, B2, T2], retrying B2 with T2 matches
					// at i = 2, so the selection resets without a new bad answer or sound.
					bool allEqual = tempSelectedMatches.SequenceEqual(_selectedMatches.GetRange(i, 2));
					if (allEqual)
					{
						ResetTargets();
						return;
					}
				}

				_selectedMatches.Add(_selectedBottomBox);
				_selectedMatches.Add(_selectedTopBox);
				Debug.Log("Bad!");

				RegisterAnswer(_selectedTopBox.CurrentChild.name, false);
				badFXSoundClip.Play();

				ResetTargets();
			}
			
		}
	}

	/// <summary>
	/// By name, the comparison ignores case, so "Red" matches "red". Otherwise the boxes match when
	/// both sequences show the same child index.
	/// </summary>
	bool BoxesMatch()
	{
		bool result = false;
		if (checkMatchingByName) {
			if (_selectedTopBox.CurrentChild.name.ToLower () == _selectedBottomBox.CurrentChild.name.ToLower ()) {
				result = true;
			}
		} else if (_selectedTopBox.CurrentChildIndex == _selectedBottomBox.CurrentChildIndex) {
			result = true;
		}
		return result;
	}

	#region Destruction
	private void ObjectColorMatch_ParticleSystemDone(ParticleSystemEvent target)
	{
		// Returns at once if the game has already ended before the effect finished.
		if(gameIsDead){ return; }
		
		// With three top boxes and checkByTopBoxes true, die() runs after the third match's effect
		// ends.
		bool gameFinished = checkByTopBoxes ? goodMatches >= topBoxes.Length : goodMatches >= bottomBoxes.Length;

		if (gameFinished) {
			die();
			Debug.Log ("Game done!");
		}
		else {
			canClick = true;
		}
	}

	/// <summary>
	/// Hides the overlay but keeps the reference to it, and returns both selected boxes to index 0
	/// and null.
	/// </summary>
	void ResetTargets()
	{
		if (_overlay != null) {
			_overlay.SetActive (false);
		}
		if (_selectedTopBox != null) {
			_selectedTopBox.CurrentChild.GetComponent<ObjectSequence> ().setCurrentChildIndex (0);
			_selectedTopBox = null;
		}
		if (_selectedBottomBox != null) {
			_selectedBottomBox.CurrentChild.GetComponent<ObjectSequence> ().setCurrentChildIndex (0);
			_selectedBottomBox = null;
		}

	}
	#endregion
}
