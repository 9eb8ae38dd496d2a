/*
 * A rebus game played one row at a time. In each row the player spells a word by clicking letter
 * buttons into slots, erases with the "x" button and submits with the row's bifa button.
 * currentRowIndex selects, in parallel, the visible row in cadre, its letter slots, its bifa
 * button and its voice clip. A correct word hides the row and spawns an effect. The effect's done
 * event shows the next row, or ends the game after the last one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class RebusGenericGame : StarsMainGameScript<String>{

	public ParticleSystemCleaner goodFX;
	public AudioClip[] requirementClips;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
		
	public GameObject[] cadre;
	public MultiDimensionalSpriteArray[] letters;
	public ObjectSequence[] buttons;
	public GameObject[] relistenButtons;
	public GameObject[] bifaButtons;
	
	private int currentRowIndex;
	/// <summary>
	/// Number of filled slots in the current row, which is also the index of the next slot to fill.
	/// </summary>
	private int letterIndex;
	private RowWord currentRowWord;
	
	private bool canClick;
	
	private IEnumerator doClickEffect;
	
	private Vector3 bifaInitialSize;
	
	private SoundManager sManager;
	private SoundClip goodFXSoundClip;
	private SoundClip badFXSoundClip;
	private List<SoundClip> requirementClipsList;
	
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);
		requirementClipsList = sManager.addSounds(requirementClips,"VOICE");
		
		// Every letter slot starts hidden; slots become visible only as they are filled.
		for (int i=0; i<letters.Length; i++) {
			for (int k=0; k<letters[i].elements.Length; k++) {
				letters[i][k].gameObject.SetActive(false);
			}
		}
		
		// Only the first row starts visible.
		for (int i=1; i<cadre.Length; i++) {
			cadre[i].gameObject.SetActive(false);
		}
		
		foreach (GameObject relistenbutton in relistenButtons) {
			relistenbutton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);	
		}
		
		foreach (ObjectSequence button in buttons) {
			button.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(ButtonClicked);	
		}
		
		foreach (GameObject bifabutton in bifaButtons) {
			bifabutton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoBifa);	
		}
		// The press effect restores this scale, taken from the first bifa button, to whichever
		// button is pressed.
		bifaInitialSize = bifaButtons[0].transform.localScale;
		
		currentRowIndex = 0;
		DoAsk();
	}
	
	void DoAsk () {
		RegisterQuestion();
		letterIndex = 0;
		currentRowWord = cadre[currentRowIndex].GetComponent<RowWord>();
		
		sManager.CleanUp();
		sManager.StopAll();
		canClick = true;
	}
	
	void DoBifa (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				doClickEffect = DoClickEffect();
				StartCoroutine(doClickEffect);
			}
		}
	}
	
	IEnumerator DoClickEffect () {
		// Shrinks the button to 0.8 scale, checks the answer at once, then restores the size after
		// 0.08 seconds.
		bifaButtons[currentRowIndex].transform.localScale = Vector3.one * 0.8f;
		CheckAnswer();
		
		yield return new WaitForSeconds(0.08f);
		bifaButtons[currentRowIndex].transform.localScale = bifaInitialSize;
	}
	
	void CheckAnswer () {
		string formedWord = String.Empty;
		// Joins the child names of the visible slots; slots showing "c", "a", "t" form "cat".
		foreach (ObjectSequence letter in letters[currentRowIndex]) {
			if (letter.gameObject.activeSelf) {
				formedWord += letter.CurrentChild.name;
			}
		}
				
		// The comparison ignores case.
		if (currentRowWord.word.ToLower() == formedWord.ToLower()) {
			canClick = false;
			Debug.Log("Good!");
			goodFXSoundClip.Play();
			RegisterAnswer(formedWord, true);
			
			// Hides the row, then plays the effect at its position.
			cadre[currentRowIndex].gameObject.SetActive(false);
			ParticleSystemCleaner newgoodFX = Instantiate(goodFX, cadre[currentRowIndex].transform.position, Quaternion.identity);
			newgoodFX.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
	
		} else {
			if (IsUniqueBadAnswer(formedWord)){
				RegisterAnswer(formedWord, false);
				Debug.Log("Bad!");
				badFXSoundClip.Play();
			}
		}
	}	
	
	void DoRelisten (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				if (! sManager.IsPlaying(requirementClipsList[currentRowIndex])) {
					requirementClipsList[currentRowIndex].Play();
				}
			}
		}
	}
	
	void ButtonClicked (ObjectSequence target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				// A button whose current child is named "x" erases: it steps back one slot and
				// hides that slot, and does nothing when the row is empty.
				if (target.CurrentChild.name == "x") {
					if (letterIndex > 0) {
						letterIndex--;
						letters[currentRowIndex][letterIndex].gameObject.SetActive(false);
					}
					return;
				}
				
				// Clicks beyond the word's length are ignored.
				if (letterIndex < currentRowWord.word.Length) {
					// The slot shows the same child index as the clicked button, so button and
					// slot sequences must list their letters in the same order.
					letters[currentRowIndex][letterIndex].setCurrentChildIndex(target.CurrentChildIndex);
					letters[currentRowIndex][letterIndex].gameObject.SetActive(true);
						
					letterIndex++;
				}
			}
		}
	}

	void GoodFX_ParticleSystemDone (ParticleSystemEvent target) {
		// Moves to the next row; after the last row the game ends instead.
		currentRowIndex += 1;
		if (currentRowIndex >= cadre.Length) {
			Debug.Log("END GAME!");
			die();	
			return;
		}
		
		cadre[currentRowIndex].gameObject.SetActive(true);
		DoAsk();
	}
}
