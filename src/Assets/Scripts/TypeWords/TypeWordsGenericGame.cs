using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;

/// <summary>
/// The player spells the current item's name with letter buttons, where "x" deletes the last
/// letter. The bifa button checks the answer.
/// </summary>
public class TypeWordsGenericGame : EduUtils.Interface.StarsMainGameScript<string>
{
	#region public vars
	public ParticleSystemCleaner	 	goodFX;

	public AudioClip[]					requirementClips;
	
	public AudioClip					goodFXClip, badFXClip;

	// the sequence with all the images
	public ObjectSequence itemSequence;

	// the sequence which contains all the possible letters
	public ObjectSequence[] letters;

	// the sequence which contains all the buttons
	public ObjectSequence[] buttonSequences;

	public bool randomizeItems;

	// if there's a relistenButton, catch it for later
	public GameObject relistenButton;

	// Bifa button!
	public GameObject bifaButton;

	// the necessary vars for randomizing the items
	public Transform letterParent;
	/// <summary>
	/// Indexed by item index, so it needs one entry per itemSequence child. A null entry leaves
	/// letterParent where it was.
	/// </summary>
	public Transform[] letterPositions;
	#endregion

	#region private vars
	private int currentItemIndex;
	private Randomizer rndItem;

	private bool canClick;
	/// <summary>
	/// Counts the letters shown and is also the next slot in letters to fill.
	/// </summary>
	private int letterIndex;
	
	private IEnumerator doClickEffect;

	// the sound manager instance
	private SoundManager sManager;
	private SoundClip goodFXSoundClip,badFXSoundClip;
	
	private List<SoundClip> requirementClipsList;
	#endregion
	
	void Start()
	{
		SoundManager.reset();
		sManager 		= SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip 	= sManager.addSound(badFXClip);
		
		requirementClipsList = sManager.addSounds(requirementClips, "VOICE");

		//simply parse through the array of the items and randomize them
		rndItem 		= new Randomizer(itemSequence.children, true);
		// Starts at -1 so that the first sequential DoAsk moves to item 0.
		currentItemIndex = -1;
		
		// if there's a relisten button, add the correct script to it
		if( relistenButton != null )
		{
			relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
		}
		
		// add the script to the Bifa Button
		bifaButton.AddComponent<MouseEventSystem>().MouseEvent += DoBifa;
		
		// add the necessary MouseEvent to the buttons
		foreach( ObjectSequence buttonSequence in buttonSequences )
		{
			buttonSequence.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ButtonClicked;
		}
		
		DoAsk();
	}
	
	void DoAsk()
	{
		// each question should register if the player clicks a light
		RegisterQuestion();
		
		//randomize the item we are choosing
		if(randomizeItems)
			currentItemIndex = rndItem.getRandom();
		else
			currentItemIndex++;
		// Each item's name is the word to type, and the relisten clips follow this index.
		itemSequence.setCurrentChildIndex(currentItemIndex);

		// check if we're randomizing the item and letterpositions
		if(letterParent != null && letterPositions[currentItemIndex] != null)
			letterParent.position = letterPositions[currentItemIndex].position;
		
		// deactivate all the possible visible letters
		foreach( ObjectSequence letter in letters )
		{
			if( letter.gameObject.activeSelf )
				letter.gameObject.SetActive(false);
		}

		// Clears the typed word for the new item.
		letterIndex = 0;
		
		sManager.CleanUp ();
		sManager.StopAll ();

		// enable clickechs again :)
		canClick = true;
	}
	
	void ButtonClicked(ObjectSequence target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			//check if we pressed an X, otherwise add a letter
			if( target.CurrentChild.name == "x" )
			{
				// Deleting on an empty word does nothing.
				if( letterIndex > 0 )
				{
					letterIndex--;
					letters[letterIndex].gameObject.SetActive(false);
				}
			}
			else
			{
				//check if we fit the word requirement
				if( letterIndex < itemSequence.CurrentChild.name.Length )
				{
					//add the letter :)
					letters[letterIndex].setCurrentChildIndex( target.CurrentChildIndex );
					letters[letterIndex].gameObject.SetActive(true);
					// Letters stop at the word's length, e.g. at most 3 for "cat", so letters
					// needs as many slots as the longest name.
					letterIndex++;
				}
			}
		}
	}

	// when the particle system fx is done...
	void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
	{
		bool gameEnded = false;
		
		//check if we are randomizing or not
		if( randomizeItems )
		{
			if( !rndItem.randomRule.hasNumbersLeft() )
			{
				gameEnded = true;
			}
		}
		else if( currentItemIndex >= itemSequence.children.Length-1 )
		{
			gameEnded = true;
		}
		
		if( gameEnded )
		{
			Debug.Log("END GAME!");
			// kill the gameobject INTEGRALLY
			die();
		}
		else
		{
			DoAsk();
		}
	}
	
	void DoBifa(GameObject target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// CheckAnswer runs at once. The shrink-and-restore is only visual and lasts 0.08 s.
			doClickEffect = DoClickEffect();
			StartCoroutine(doClickEffect);
		}
	}
	
	IEnumerator DoClickEffect()
	{
		bifaButton.transform.localScale = Vector3.one*0.8f;
		CheckAnswer();
		yield return new WaitForSeconds(0.08f);
		bifaButton.transform.localScale = Vector3.one;
	}
	
	// when the players wants to check his answer
	void CheckAnswer()
	{
		// Joins the visible letters' child names in array order and compares the result with the
		// item name ignoring case, so "CAT" matches "cat".
		string answer = string.Empty;
		foreach( ObjectSequence letter in letters )
		{
			if( letter.gameObject.activeSelf )
			{
				answer += letter.CurrentChild.name;
			}
		}

		//compare the answer regardless of case
		if( itemSequence.CurrentChild.name.ToLower() == answer.ToLower() )
		{
			// stop further clicks
			canClick = false;
			// so we know the answer is good now :)
			Debug.Log("Good!");
			goodFXSoundClip.Play ();
			
			// register answer with the question class
			RegisterAnswer(answer,true);
			// do the full bang ( figuratively speaking that is... )
			ParticleSystemCleaner ps = Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
			ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
		}
		else if( IsUniqueBadAnswer(answer) )
		{
			// otherwise, register the bad answer with the Question class
			RegisterAnswer(answer,false);
			// and let anybody know...
			Debug.Log("Bad!");
			// play the bad sound
			badFXSoundClip.Play();
		}
	}
	
	void DoRelisten(GameObject target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// Plays the clip for the current item only if it is not already playing.
			if( !sManager.IsPlaying(requirementClipsList[currentItemIndex]) )
			{
				requirementClipsList[currentItemIndex].Play();
			}
		}
	}
}
