/*
 * A two-step letter game: for each item the player first clicks the circle under the letter that
 * matches the first letter of the item's name, then the one that matches its last letter. The
 * isYellowSpotActive flag holds the current step, and BlinkSpot blinks the yellow or green spot to
 * show which step it is. Start registers the sounds and click handlers, then calls DoAsk, which
 * picks the item, lays out its shuffled letters and resets the circles. CirclClicked checks each
 * click. After the last-letter match, the particle effect's done event runs
 * GoodFX_ParticleSystemDone, which either ends the game or resets to the first step and asks
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class ColorizeFirstAndLastLetterGenericGame : StarsMainGameScript<ObjectSequence> {
	
	public ParticleSystemCleaner goodFX;
	public AudioClip[] requirementClips;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
		
	public GameObject relistenButton;
	
	public ObjectSequence itemSequence;
	
	public ObjectSequence[] circles;
	public ObjectSequence[] letters;
	public GameObject yellowSpot;
	public GameObject greenSpot;
	public float spotBlinkTimer = 0.5f;
	/// <summary>
	/// True during the first-letter step and false during the last-letter step; it also chooses
	/// which spot BlinkSpot toggles.
	/// </summary>
	private bool isYellowSpotActive = true;
	
	public bool randomizeItems;
	
	private ShuffledLetters shuffledLetters;
	private int currentItemIndex;
	private Randomizer rndItem;
	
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
		requirementClipsList = sManager.addSounds(requirementClips,"VOICE");

		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);
		
		foreach (ObjectSequence c in circles) {
			c.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(CirclClicked);
		}
		
		rndItem = new Randomizer(itemSequence.children,true);
		// Starts at -1 so that in sequential mode the first increment in DoAsk lands on child 0.
		currentItemIndex = -1;
		
		isYellowSpotActive = true;
		yellowSpot.SetActive(true);
		greenSpot.SetActive(false);
		DoAsk();
	}
	
	void DoAsk () {
		RegisterQuestion();
		
		if (randomizeItems) {
			currentItemIndex = rndItem.getRandom();
		} else {
			currentItemIndex ++;		
		}
		
		itemSequence.setCurrentChildIndex(currentItemIndex);
		
		shuffledLetters = itemSequence.CurrentChild.GetComponent<ShuffledLetters>();
		for (int i=0; i<letters.Length; i++) {
			// Shows, in each letter slot, the child whose name equals the matching shuffled
			// character, and resets the paired circle to its unmarked child 0. This needs
			// shuffledLetters to be at least as long as letters.
			letters[i].setCurrentChildIndex(GetIndex(shuffledLetters.shuffledLetters[i].ToString(),letters[i]));
			circles[i].setCurrentChildIndex(0);
		}
		
		// Toggles the current spot every spotBlinkTimer seconds, after a first delay of the same
		// length, until CancelInvoke stops it on a correct click.
		InvokeRepeating("BlinkSpot", spotBlinkTimer, spotBlinkTimer);
		
		sManager.CleanUp();
		sManager.StopAll();
		canClick = true;
	}
	
	void BlinkSpot () {
		GameObject currentSpot = isYellowSpotActive ? yellowSpot : greenSpot;
		currentSpot.SetActive(!currentSpot.activeSelf);
	}
	
	/// <summary>
	/// Linear search by exact child name; if nothing matches, the result stays 0, so the first
	/// child is shown.
	/// </summary>
	int GetIndex (string shuffledLetter, ObjectSequence letters) {
		int result = 0;
		for (int i=0; i<letters.children.Length; i++) {
			if (letters.children[i].name == shuffledLetter) {
				result = i;
				break;
			}	
		}
		return result;
	}
	
	void CirclClicked (ObjectSequence target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				string currentLetter = string.Empty;
				if (isYellowSpotActive) {
					// For an item named "cat", the first step expects "c" and the second expects
					// "t"; the check below ignores case.
					currentLetter = itemSequence.CurrentChild.name[0].ToString();
				} else {
					currentLetter = itemSequence.CurrentChild.name[itemSequence.CurrentChild.name.Length-1].ToString();
				}
				
				// circles and letters are paired by index, so the clicked circle's position
				// selects the letter above it.
				int index = System.Array.IndexOf(circles,target);
				
				if (currentLetter.ToLower() == letters[index].CurrentChild.name.ToLower()) {
					// Stops the blinking and hides both spots so no spot is left half-toggled; in
					// the first step the green spot is then shown and the blinking restarts.
					CancelInvoke("BlinkSpot");
					yellowSpot.SetActive(false);
					greenSpot.SetActive(false);
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
					
					// Circle child 1 marks a first-letter match and child 2 marks a last-letter
					// match.
					if (isYellowSpotActive) {
						target.setCurrentChildIndex(1);
					} else {
						target.setCurrentChildIndex(2);
					}
					
					if (! isYellowSpotActive) {
						// Clicks stay blocked until the effect's done callback moves on to the
						// next item.
						canClick = false;
						ParticleSystemCleaner newgoodFX = Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
						newgoodFX.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
					} else {
						Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
						isYellowSpotActive = false;
						greenSpot.SetActive(true);
						
						InvokeRepeating("BlinkSpot", spotBlinkTimer, spotBlinkTimer);
						
						// Counts the last-letter step as a separate question.
						RegisterQuestion();
					}
				} else {
					// A wrong click is recorded and sounded only when IsUniqueBadAnswer accepts
					// the target.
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
		
		if (randomizeItems) {
			if (! rndItem.randomRule.hasNumbersLeft()) {
				endGame = true;
			}
		} else {
			// Sequential mode ends after the last child: with 5 children, the game ends once index
			// 4 has been answered.
			if (currentItemIndex >= itemSequence.children.Length - 1) {
				endGame = true;
			}	
		}
		
		if (endGame) {
			Debug.Log("END GAME!");
			die();
		} else {
			// Returns to the first-letter step before the next item is asked.
			isYellowSpotActive = true;
			yellowSpot.SetActive(true);
			greenSpot.SetActive(false);
			DoAsk();
		}
	}
	
	void DoRelisten (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				// Voice clips are indexed in item order, and a clip is not restarted while it is
				// playing.
				if (! sManager.IsPlaying(requirementClipsList[currentItemIndex])) {
					requirementClipsList[currentItemIndex].Play();
				}
			}
		}
	}
}
