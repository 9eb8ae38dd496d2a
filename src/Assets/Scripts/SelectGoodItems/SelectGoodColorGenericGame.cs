using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;

/// <summary>
/// The player shows where letterToCheck sits in the current object's name. Button 0 means start, 1
/// middle and 2 end.
/// </summary>
public class SelectGoodColorGenericGame : EduUtils.Interface.StarsMainGameScript<int>
{
	#region public vars
	public ParticleSystemCleaner	 	goodFX;

	/// <summary>
	/// Matched against the child object's name with a case-sensitive compare.
	/// </summary>
	public string letterToCheck = "a";
	
	public AudioClip[]					requirementClips;
	
	public AudioClip					goodFXClip, badFXClip;

	public GameObject relistenButton;
	
	public ObjectSequence objectToColorizeSequence;

	// the three buttons with colors :)
	public GameObject[] colorButtons;

	public bool randomizeItems;
	#endregion
	
	#region private vars
	private int currentObjectIndex;
	private Randomizer rndObjectToColorize;

	private bool canClick;
	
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
		
		rndObjectToColorize = new Randomizer(objectToColorizeSequence.children, false);

		// add the necessary scripts to the relisten button
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

		// add the necessary scripts to the buttons
		foreach( GameObject button in colorButtons )
		{
			button.AddComponent<MouseEventSystem>().MouseEvent += ColorButtonClicked;
		}
		
		currentObjectIndex = -1;
		
		DoAsk();
	}
	

	void ColorButtonClicked(GameObject target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// parse through the array and see if we clicked the correct button
			int buttonIndex = System.Array.IndexOf(colorButtons,target);


			// it can be in the front, middle or end
			int rightIndex;

			// Start is tested first, so with "a" a name like "ana" counts as start (0). A name
			// without the letter at either end counts as middle (1), even if it does not contain
			// the letter.
			if( objectToColorizeSequence.CurrentChild.name.StartsWith(letterToCheck) )
			{
				rightIndex = 0;
			}
			else if( objectToColorizeSequence.CurrentChild.name.EndsWith(letterToCheck) )
			{
				rightIndex = 2;
			}
			else
			{
				rightIndex = 1;
			}
			
			// if the indices are the same, its correct
			if( buttonIndex == rightIndex )
			{
				// stop further clicks
				canClick = false;
				// do the register stuff
				RegisterAnswer(buttonIndex,true);
				// so we know the answer is good now :)
				Debug.Log("Good!");
				goodFXSoundClip.Play();
				
				// do the full bang ( figuratively speaking that is... )
				ParticleSystemCleaner ps = Instantiate(goodFX, target.transform.position, Quaternion.identity);
				ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
			}
			else if( IsUniqueBadAnswer(buttonIndex) ) 
			{
				// otherwise, register the bad answer with the Question class
				RegisterAnswer(buttonIndex,false);
				// and let anybody know...
				Debug.Log("Bad!");
				badFXSoundClip.Play();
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
			// In random mode the game ends once every object has been drawn.
			if( !rndObjectToColorize.randomRule.hasNumbersLeft() )
			{
				
				gameEnded = true;
			}
		}
		else if( currentObjectIndex >= objectToColorizeSequence.children.Length-1 )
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
	
	// the relisten button has been clicked
	void DoRelisten(GameObject target, MouseEventType type)
	{
		// check if the source is enabled and the click is indeed a click
		if( type == MouseEventType.MouseUp && canClick )
		{
			//if we havent played the clip until now, so play it:
			if( !sManager.IsPlaying(requirementClipsList[currentObjectIndex]) )
			{
				// Clips are indexed like the sequence children, so requirementClips must follow
				// the same order.
				requirementClipsList[currentObjectIndex].Play();
			}
		}
	}

	// the function which asks for a new object to pin-point
	void DoAsk()
	{
		// each question should register if the player clicks a light
		RegisterQuestion();
		
		//randomize the object we are choosing
		if(randomizeItems)
			currentObjectIndex = rndObjectToColorize.getRandom();
		else
			currentObjectIndex++;

		// Starts from -1, so the first sequential ask shows child 0.
		objectToColorizeSequence.setCurrentChildIndex(currentObjectIndex);
		
		// do the audio init
		sManager.CleanUp ();
		sManager.StopAll ();
		
		// enable clickchs again :)
		canClick = true;
	}
}
