/*
 * Runs a two-phase round for each child of silabeObjectSequence, using the ColoredCircles array
 * found on that child. In phase one, every circle named "b" or "r" must be clicked, and each one
 * switches to child 1. Once that phase's effect finishes, the grey "g" circles are hidden and the
 * letter is shown. In phase two, only "r" circles count, and each switches to child 2.
 * EndPhase_ParticleSystemDone chooses between the phase switch and the end of the round, and the
 * end of the round either calls die() or starts the next DoAsk.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class CountAndColorizeGenericGame : EduUtils.Interface.StarsMainGameScript<ObjectSequence>
{

	public EduUtils.Visual.ParticleSystemCleaner goodFX;
	public AudioClip[] requirementClips;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
	public GameObject relistenButton;

	public ObjectSequence silabeObjectSequence;
	public GameObject letter;
	public bool randomizeSilabeObject;


	int currentObjectIndex;

	Randomizer rndSilabeObject;

	bool canClick;
	ObjectSequence[] circles;
	/// <summary>
	/// Circles still to be clicked in phase one.
	/// </summary>
	int numberOfGoodCircles;
	/// <summary>
	/// Red circles still to be clicked in phase two.
	/// </summary>
	int numebrOfRedCircles;
	List<ObjectSequence> greyCircles;
	/// <summary>
	/// Circles already scored in the current phase; this list, not handler removal, blocks repeat
	/// scoring.
	/// </summary>
	List<ObjectSequence> alreadyGoodClicked;
	bool firstPhase;

	EduUtils.Sound.SoundManager sManager;
	EduUtils.Sound.SoundClip goodFXSoundClip;
	EduUtils.Sound.SoundClip badFXSoundClip;
	List<EduUtils.Sound.SoundClip> requirementClipsList;

	void Start () {


		EduUtils.Sound.SoundManager.reset();


		sManager = EduUtils.Sound.SoundManager.getInstance();

		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);
		requirementClipsList = sManager.addSounds(requirementClips,"VOICE");

		rndSilabeObject = new Randomizer(silabeObjectSequence.children, true);
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);
		
		currentObjectIndex = -1;
		DoAsk();
	}

	void DoRelisten (GameObject target, MouseEventType type) 
	{
		if(type == MouseEventType.ClickDown)
		{
			if(canClick)
			{	
				if(!sManager.IsPlaying(requirementClipsList[currentObjectIndex]))
				{
					requirementClipsList[currentObjectIndex].Play();
				}
			}
		}
	}

	void DoAsk()
	{
		RegisterQuestion ();
		alreadyGoodClicked = new List<ObjectSequence>();
		firstPhase = true;

		// The letter stays hidden during phase one and is revealed in EndFirstPhase.
		letter.SetActive(false);
		if(randomizeSilabeObject)
		{
			currentObjectIndex = rndSilabeObject.getRandom(false);	
		}
		else
		{
			currentObjectIndex++;	
		}
		silabeObjectSequence.setCurrentChildIndex(currentObjectIndex);

		circles = silabeObjectSequence.CurrentChild.GetComponent<ColoredCircles>().circles;
		greyCircles = new List<ObjectSequence>();

		// These counts need whole lowercased names, so circles named "B", "r", "g", "R" give three
		// good circles and two red.
		numberOfGoodCircles = System.Array.FindAll(circles, circle => circle.name.ToLower() == "b" || circle.name.ToLower() == "r").Length;

		numebrOfRedCircles = System.Array.FindAll(circles, circle => circle.name.ToLower() == "r").Length;

		foreach (ObjectSequence circle in circles)
		{
			// Handlers stay attached for the whole round, so repeated clicks reach CircleClicked
			// and are filtered there.
			circle.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(CircleClicked);	
			if(circle.name.ToLower() == "g")
			{
				greyCircles.Add(circle);
			}
		}

		sManager.CleanUp();

		sManager.StopAll();

		canClick = true;
	}

	void CircleClicked(ObjectSequence target, MouseEventType type) 
	{
		if(type == MouseEventType.ClickDown)
		{
			// alreadyGoodClicked is cleared between phases, so a red circle scored in phase one
			// can be scored again in phase two.
			if(canClick && !alreadyGoodClicked.Contains(target))
			{
				// In phase two a "b" circle is no longer good and is handled as a bad answer.
				bool isGoodClick = firstPhase ? target.name.ToLower().Contains("b") || target.name.ToLower().Contains("r") : target.name.ToLower().Contains("r");
				if(isGoodClick)
				{
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
	          		// Child 1 marks a circle found in phase one, and child 2 marks it found in
	          		// phase two.
	          		target.setCurrentChildIndex(firstPhase ? 1 : 2);
	          		alreadyGoodClicked.Add(target);

		          	if(firstPhase) {numberOfGoodCircles--;} else {numebrOfRedCircles--;}
		          	// With three good and two red circles, phase one ends on the third good click
		          	// and phase two on the second red click.
		          	int valueToCheck = firstPhase ? numberOfGoodCircles : numebrOfRedCircles;
		          	if(valueToCheck <= 0)
		          	{
		          		canClick = false;
		          		// Clicks stay closed until the effect reports completion and one of the
		          		// phase-end methods reopens or replaces the round.
		          		Instantiate(goodFX, silabeObjectSequence.CurrentChild.transform.position, Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(EndPhase_ParticleSystemDone);
		          	}
		          	else
		          	{
		          		RegisterQuestion();
		          	}
				}
				else
				{
					CheckUniqueBadAnswer(target);
				}
        	}
        }
	}

	/// <summary>
	/// Scores and sounds a wrong circle only the first time it counts as a unique bad answer.
	/// </summary>
	void CheckUniqueBadAnswer(ObjectSequence target)
	{
		if(IsUniqueBadAnswer(target))
		{
			RegisterAnswer(target, false);
			Debug.Log("Bad!");
			badFXSoundClip.Play();
		}
	}
	
	void EndPhase_ParticleSystemDone(ParticleSystemEvent target)
	{	
		
		if(firstPhase)
		{
			EndFirstPhase();
		}
		else
		{
			EndSecondPhase();
		}
	}

	/// <summary>
	/// Starts phase two on the same item without a new DoAsk: it registers a fresh question, hides
	/// the grey circles, shows the letter and reopens clicks.
	/// </summary>
	void EndFirstPhase()
	{
		RegisterQuestion();
		foreach (ObjectSequence circle in greyCircles)
		{
			circle.gameObject.SetActive(false);
		}
		letter.SetActive(true);
		alreadyGoodClicked = new List<ObjectSequence>();
		firstPhase = false;
		canClick = true;
	}

	/// <summary>
	/// Uses the same end test as the other games, based on the Randomizer's remaining numbers or on
	/// reaching the last child index.
	/// </summary>
	void EndSecondPhase()
	{
		bool done = false;
		if(randomizeSilabeObject)
		{
			if(!rndSilabeObject.randomRule.hasNumbersLeft())
			{
				done = true;
			}
		}
		else
		{
			if(currentObjectIndex >= silabeObjectSequence.children.Length - 1)
			{
				done = true;
			}
		}

		if(done)
		{
          	Debug.Log("END GAME!");
			die();
		}
		else
		{
			DoAsk();
		}
	}
}
