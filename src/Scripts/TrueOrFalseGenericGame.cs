/*
 * A choice game in which each item is a child of itemSequence, named after its correct answer.
 * Each button is paired by index with a letter sequence, and a click is correct when that letter's
 * name matches the item's name. On a correct click, mainLetterSequence shows the chosen letter and
 * mainButtonSequence changes state. The particle effect's done event then asks the next item, or
 * ends the game when none are left.
 */
using UnityEngine;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class TrueOrFalseGenericGame : StarsMainGameScript<ObjectSequence> {

	public ParticleSystemCleaner goodFX;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
		
	public ObjectSequence mainButtonSequence;
	public ObjectSequence mainLetterSequence;
		
	public ObjectSequence itemSequence;
	
	public ObjectSequence[] buttonSequences;
	public ObjectSequence[] letterSequences;
	
	public bool randomizeItems;
	private int currentItemIndex;
	private Randomizer rndItem;
	
	private bool canClick;
	
	private SoundManager sManager;
	private SoundClip goodFXSoundClip;
	private SoundClip badFXSoundClip;
	
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);
		
		rndItem = new Randomizer(itemSequence.children,true);
		// Starts at -1 so that the first sequential increment selects child 0.
		currentItemIndex = -1;
		
		foreach (ObjectSequence b in buttonSequences) {
			b.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(ButtonClicked);	
		}
		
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
		// Each round hides the main letter and resets the main button to child 0.
		mainLetterSequence.gameObject.SetActive(false);
		mainButtonSequence.setCurrentChildIndex(0);
		
		sManager.CleanUp();
		sManager.StopAll();
		canClick = true;
	}
	
	void ButtonClicked (ObjectSequence target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				int index = System.Array.IndexOf(buttonSequences,target);
				
				// For example, an item named "A" matches a button whose letter child is named "a".
				if (itemSequence.CurrentChild.name.ToLower() == letterSequences[index].CurrentChild.name.ToLower()) {
					// Blocks further clicks until the effect's done callback advances.
					canClick = false;
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
					
					mainLetterSequence.setCurrentChildIndex(letterSequences[index].CurrentChildIndex);
					mainLetterSequence.gameObject.SetActive(true);
					// The main button shows child 1 when the answer is "a" and child 2 for any
					// other answer.
					if (itemSequence.CurrentChild.name.ToLower() == "a") {
						mainButtonSequence.setCurrentChildIndex(1);
					} else {
						mainButtonSequence.setCurrentChildIndex(2);
					}
					
					ParticleSystemCleaner newgoodFX = Instantiate(goodFX, target.transform.position, Quaternion.identity);
					newgoodFX.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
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
		if (randomizeItems) {
			if (! rndItem.randomRule.hasNumbersLeft()) {
				Debug.Log("END GAME!");
				die();	
				return;
			}
		} else {
			// Sequential mode ends after the last child has been answered.
			if (currentItemIndex >= itemSequence.children.Length - 1) {
				Debug.Log("END GAME!");
				die();	
				return;
			}	
		}
		
		DoAsk();
	}

}
