using System;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;

/// <summary>
/// Shows one set at a time. A box is correct when the item at the same index shows a child with the
/// same name as the set's text.
/// </summary>
public class CheckGoodBetweenTwoGenericGame : EduUtils.Interface.StarsMainGameScript<GameObject>
{
	// the key difference between this game and the other games is
	// the code within the BoxClicked() declaration
	#region public vars

	public ParticleSystemCleaner	 	goodFX;

	public AudioClip					goodFXClip, badFXClip;

	// assign this with the prefab of the sets. IMPORTANT! All sets
	// need to have all items, all boxes and all texts. 
	public	CheckGoodBetweenTwoSet[]	sets;
	
	public bool							randomizeSets;
	#endregion

	#region private vars
	private CheckGoodBetweenTwoSet 		currentSetScript;
	private int							currentSetIndex;

	private Randomizer 					rndSet;

	private bool 						canClick;

	// sound manager and sound clips
	private SoundManager 				sManager;
	private SoundClip 					goodFXSoundClip,badFXSoundClip;

	#endregion

	void Start()
	{
		SoundManager.reset();
		sManager 		= SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip 	= sManager.addSound(badFXClip);

		rndSet 			= new Randomizer(sets,true);
		// Starts at -1 so that the first non-random DoAsk increments it to set 0.
		currentSetIndex = -1;

		DoAsk();
	}

	void DoAsk()
	{
		// Hides every set so only the one chosen below is visible.
		foreach( CheckGoodBetweenTwoSet child in sets )
		{
			if( child.gameObject.activeSelf )
				child.gameObject.SetActive( false );
		}

		RegisterQuestion();
		if( randomizeSets )
			currentSetIndex = rndSet.getRandom();
		else
			currentSetIndex++;

		// In sequential mode the index never passes the last set, because
		// GoodFX_ParticleSystemDone ends the game once it reaches sets.Length-1.
		sets[currentSetIndex].gameObject.SetActive(true);
		currentSetScript = sets[currentSetIndex].GetComponent<CheckGoodBetweenTwoSet>();
 
		// add the "MouseEvent" script to the boxes of the set
		foreach( GameObject box in currentSetScript.boxes )
		{
			box.AddComponent<MouseEventSystem>().MouseEvent += BoxClicked;
		}

		// set the possibility to click back to true
		canClick = true;
	}

	void BoxClicked(GameObject target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// The clicked box's position in boxes picks the item, so boxes and items must line up
			// one-to-one.
			int boxIndex = Array.IndexOf(currentSetScript.boxes,target);

			//compare the texts to the items to see if the box should be colored or not
			// !!!!!!!!!!!!!! This is the key difference between this game and the other games !!!!!!!!!!!!!!!!!!!!!!
			if( currentSetScript.items[boxIndex].CurrentChild.name == currentSetScript.text.CurrentChild.name )
			{
				// stop further clicks
				canClick = false;
				// so we know the answer is good now :)
				Debug.Log("Good!");
				goodFXSoundClip.Play();
				// register answer with the question class
				RegisterAnswer(target,true);
				// show the image behind the card
				target.transform.GetChild(0).gameObject.SetActive(true);
				// do the full bang ( figuratively speaking that is... )
				ParticleSystemCleaner ps = Instantiate(goodFX, target.transform.position, Quaternion.identity);
				// canClick stays false until the effect finishes and the next set is asked.
				ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
			}
			else if( IsUniqueBadAnswer(target) ) 
			{
				// otherwise, register the bad answer with the Question class
				RegisterAnswer(target,false);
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
		if( randomizeSets )
		{
			// In random mode the game ends once the randomizer has drawn every set.
			if( !rndSet.randomRule.hasNumbersLeft() )
			{

				gameEnded = true;
			}
		}
		else if( currentSetIndex >= sets.Length-1 )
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
}
