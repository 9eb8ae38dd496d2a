/*
 * Plays through a list of sets, one at a time. Each set's FindLetterInWordSet supplies boxes, the
 * itemSequences paired with them, relisten buttons and their voice clips. A box is correct when
 * its paired itemSequence is in goodItems. DoAsk hides every set, shows the next one, loads its
 * clips, hooks its buttons and counts its correct boxes. When that count reaches zero, the
 * particle effect's done event either ends the game or calls DoAsk for the next set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class FindTheSilabeInWordGenericGame : StarsMainGameScript<GameObject> {

	public ParticleSystemCleaner goodFX;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
		
	public GameObject[] sets;
	public List<ObjectSequence> goodItems;
	
	public bool randomizeSets;
	private FindLetterInWordSet currentSetScript;
	private int currentSetIndex;
	private Randomizer rndSet;
	
	private int numberOfGoodBoxes;
	
	private bool canClick;
	
	private SoundManager sManager;
	private SoundClip goodFXSoundClip;
	private SoundClip badFXSoundClip;
	private List<SoundClip> requirementClipsList;
	
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);
		
		rndSet = new Randomizer(sets,true);
		currentSetIndex = -1;
		
		DoAsk();
	}
	
	void DoAsk () {
		// Hides whatever set was shown before, so only the chosen set is visible.
		foreach (GameObject s in sets) {
			if (s.activeSelf) {
				s.SetActive(false);
			}
		}
		
		RegisterQuestion();
		
		if (randomizeSets) {
			currentSetIndex = rndSet.getRandom();
		} else {
			currentSetIndex ++;		
		}
		
		sets[currentSetIndex].SetActive(true);
		
		currentSetScript = sets[currentSetIndex].GetComponent<FindLetterInWordSet>();
		// Voice clips are loaded from the current set, so relisten indices refer to that set.
		requirementClipsList = sManager.addSounds(currentSetScript.requirementClips,"VOICE");
		
		foreach (GameObject child in currentSetScript.reListenButtons) {
			child.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);
		}
		
		foreach (GameObject child in currentSetScript.boxes) {
			child.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(BoxClicked);	
		}
		
		// Counts the set's correct boxes: itemSequences [A, B, C] with A and C in goodItems gives
		// 2.
		numberOfGoodBoxes = Array.FindAll(currentSetScript.itemSequences, goodItems.Contains).Length;
		
		sManager.CleanUp();
		sManager.StopAll();
		canClick = true;
	}
	
	void DoRelisten (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				// Relisten buttons and voice clips are paired by index within the set.
				int index = Array.IndexOf(currentSetScript.reListenButtons,target);
				if (! sManager.IsPlaying(requirementClipsList[index])) {
					requirementClipsList[index].Play();
				}
			}
		}
	}
	
	void BoxClicked (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				// boxes and itemSequences are paired by index.
				int index = Array.IndexOf(currentSetScript.boxes,target);
				if (goodItems.Contains(currentSetScript.itemSequences[index])) {
					// Unhooking the handler stops a found box from lowering the count twice.
					target.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(BoxClicked);
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
					
					// The box's first child is its found marker.
					target.transform.GetChild(0).gameObject.SetActive(true);
					numberOfGoodBoxes --;
					
					if (numberOfGoodBoxes <= 0) {
						canClick = false;
						ParticleSystemCleaner newgoodFX = Instantiate(goodFX, target.transform.position, Quaternion.identity);
						newgoodFX.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);

					} else {
						// While correct boxes remain, the next one counts as a new question.
						RegisterQuestion();
					}
				} else {
					if (IsUniqueBadAnswer(target)){
						RegisterAnswer(target, false);
						Debug.Log("Bad!");
						badFXSoundClip.Play();
					}
				}
			}
		}
	}

	void GoodFX_ParticleSystemDone (ParticleSystemEvent target) {
		bool endGame = false;
		
		if (randomizeSets) {
			if (! rndSet.randomRule.hasNumbersLeft()) {
				endGame = true;
			}
		} else {
			// Sequential mode ends after the last set has been completed.
			if (currentSetIndex >= sets.Length - 1) {
				endGame = true;
			}	
		}
		
		if (endGame) {
			Debug.Log("END GAME!");
			die();
		} else {
			DoAsk();
		}
	}
}
