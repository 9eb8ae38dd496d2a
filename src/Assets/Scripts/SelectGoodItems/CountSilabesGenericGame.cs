using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;

/// <summary>
/// The player picks the number button that matches the syllable count of the current object in
/// silabeObjectSequence.
/// </summary>
public class CountSilabesGenericGame : EduUtils.Interface.StarsMainGameScript<int>
{
	#region public vars
	public ParticleSystemCleaner	 	goodFX;

	public AudioClip[]					requirementClips;
	
	public AudioClip					goodFXClip, badFXClip;
	
	public GameObject relistenButton;

	public ObjectSequence silabeObjectSequence;

	// the buttons with the numbers
	public GameObject[] numberButtons;

	public bool randomizeSilabeObject;
	#endregion
	
	#region private vars
	private int currentObjectIndex;
	private Randomizer rndSilabeObject;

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
		
		// These clips are indexed by currentObjectIndex, so requirementClips must follow the order
		// of silabeObjectSequence.children.
		requirementClipsList = sManager.addSounds(requirementClips, "VOICE");
		
		rndSilabeObject = new Randomizer(silabeObjectSequence.children, true);

		// add the necessary scripts to the relisten button
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

		// add the necessary scripts to the numbers buttons
		foreach( GameObject button in numberButtons )
		{
			button.AddComponent<MouseEventSystem>().MouseEvent += NumberButtonClicked;
		}
		
		// Starts at -1 so that the first sequential DoAsk moves to child 0.
		currentObjectIndex = -1;
		
		DoAsk();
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
				// The clip is only restarted when it is not already playing, so repeated clicks do
				// not stack it.
				requirementClipsList[currentObjectIndex].Play();
			}
		}
	}

	// a number button has been clicked
	void NumberButtonClicked(GameObject target, MouseEventType type)
	{
		// check if the source is enabled and the click is indeed a click
		if( type == MouseEventType.MouseUp && canClick )
		{
			// get the index of the clicked button
			int buttonIndex = System.Array.IndexOf(numberButtons,target);
			
			// Every child of the sequence needs a NumberOfSilabes component.
			int sameSilabeCounter = silabeObjectSequence.CurrentChild.GetComponent<NumberOfSilabes>().numberOfSilabes;


			// Buttons count from one, so buttons[0] means one syllable. For example, 3 syllables
			// is correct only on buttons[2].
			if( buttonIndex == sameSilabeCounter - 1 )
			{
				// stop further clicks
				canClick = false;
				// so we know the answer is good now :)
				Debug.Log("Good!");
				goodFXSoundClip.Play();
				// register answer with the question class
				RegisterAnswer(buttonIndex,true);
				// show the button's checker
				target.transform.GetChild(1).gameObject.SetActive(true);
				// do the full bang ( figuratively speaking that is... )
				ParticleSystemCleaner ps = Instantiate(goodFX, silabeObjectSequence.CurrentChild.transform.position, Quaternion.identity);
				// The next object is asked only after the effect finishes. Until then canClick
				// stays false.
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
		if( randomizeSilabeObject )
		{
			if( !rndSilabeObject.randomRule.hasNumbersLeft() )
			{
				
				gameEnded = true;
			}
		}
		else if( currentObjectIndex >= silabeObjectSequence.children.Length-1 )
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
	
	// the function which asks for a new silabe object
	void DoAsk()
	{
		// each question should register if the player clicks a light
		RegisterQuestion();
		
		// reset all buttons
		foreach( GameObject button in numberButtons )
		{
			// Child 1 is the checker shown on a correct answer. It is hidden again for every new
			// object.
			button.transform.GetChild(1).gameObject.SetActive(false);
		}

		//randomize the silabe object we are choosing
		if(randomizeSilabeObject)
			currentObjectIndex = rndSilabeObject.getRandom();
		else
			currentObjectIndex++;
		silabeObjectSequence.setCurrentChildIndex(currentObjectIndex);
		
		// do the audio init
		sManager.CleanUp ();
		// Stops any sound still playing from the previous object.
		sManager.StopAll ();
		
		// enable clickchs again :)
		canClick = true;
	}
}
