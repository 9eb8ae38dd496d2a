/*
 * Runs a round-based click game over the children of silabeObjectSequence. Each round shows one
 * child and turns its sub-objects whose names contain "g" or "b" into clickable boxes, counting
 * the "g" ones as the boxes to find. When every good box has been clicked, a particle effect
 * plays, and its completion callback either calls die() or starts the next round through DoAsk.
 * The relisten button replays the voice clip at the current object index, so requirementClips is
 * indexed in step with the sequence children.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class ClickSilabesGenericGame : EduUtils.Interface.StarsMainGameScript<GameObject>
{

	public EduUtils.Visual.ParticleSystemCleaner goodFX;
	public AudioClip[] requirementClips;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
	public GameObject relistenButton;
	public ObjectSequence silabeObjectSequence;
	public bool randomizeSilabeObject;

	/// <summary>
	/// Index of the child shown this round, also used to pick the voice clip for relistening.
	/// </summary>
	int currentObjectIndex;

	Randomizer rndSilabeObject;

	/// <summary>
	/// Closed while the end-of-round effect plays, so no box or relisten click is handled until the
	/// next DoAsk.
	/// </summary>
	bool canClick;
	List<GameObject> boxes;
	/// <summary>
	/// Good boxes still to be clicked this round; it counts down in BoxClicked.
	/// </summary>
	int numberOfGoodBoxes;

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
		
		// Starting at -1 makes the sequential increment in DoAsk select child 0 for the first
		// round.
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
		// Random mode takes an index from the Randomizer, and GoodFX_ParticleSystemDone ends the
		// game when it has no numbers left; sequential mode steps one child forward.
		if(randomizeSilabeObject)
		{
			currentObjectIndex = rndSilabeObject.getRandom(false);	
		}
		else
		{
			currentObjectIndex++;	
		}
		silabeObjectSequence.setCurrentChildIndex(currentObjectIndex);

		boxes = new List<GameObject>();
		numberOfGoodBoxes = 0;
		foreach (Transform child in silabeObjectSequence.CurrentChild.transform)
		{
          // The test is a case-sensitive substring match, so names "g1", "b1", "g2", "title" give
          // three boxes, two of them good, and "title" is ignored.
          if(child.name.Contains("g") || child.name.Contains("b"))
          {
          	boxes.Add(child.gameObject);
          	numberOfGoodBoxes = child.name.Contains("g") ? numberOfGoodBoxes + 1 : numberOfGoodBoxes;
          	child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(BoxClicked);
          }
		}
		sManager.CleanUp();

		sManager.StopAll();

		canClick = true;
	}

	void BoxClicked(GameObject target, MouseEventType type) 
	{
		if(type == MouseEventType.ClickDown)
		{
			if(canClick)
			{	
				// The handler is removed before the good/bad test, so every box, good or bad,
				// reacts only to its first click.
				target.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(BoxClicked);
				if(target.name.Contains("g"))
				{
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
	          		// A good box's first child is shown as its found marker.
	          		target.transform.GetChild(0).gameObject.SetActive(true);
		          	numberOfGoodBoxes--;
		          	// With two good boxes, the first hit leaves one and registers a new question,
		          	// and the second reaches zero, locks clicks and spawns the effect.
		          	if(numberOfGoodBoxes <= 0)
		          	{
		          		canClick = false;
		          		Instantiate(goodFX, silabeObjectSequence.CurrentChild.transform.position, Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
		          	}
		          	else
		          	{
		          		RegisterQuestion();
		          	}
				}
				else
				{
					// A wrong box is scored and sounded only the first time it is reported as a
					// unique bad answer.
					if(IsUniqueBadAnswer(target))
					{
						RegisterAnswer(target, false);
						Debug.Log("Bad!");
						badFXSoundClip.Play();
					}
				}
        	}
        }
	}

	void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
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
			// In sequential mode the game ends after the last index, for example after index 3
			// when there are four children.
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
