using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;

/// <summary>
/// Several sequences are shown at once. The player must find every item whose current child index
/// equals one held by goodItems, and the game ends when none are left.
/// </summary>
public class SelectGoodItemsGenericGame : EduUtils.Interface.StarsMainGameScript<uint>
{
	#region public vars
	public ParticleSystemCleaner	 	goodFX;

	public AudioClip[]					requirementClips;
	
	public AudioClip					goodFXClip, badFXClip;
	
	// the sequences in which the good items can be
	public ObjectSequence[] itemSequences;

	public GameObject[] relistenButtons;

	// the items which contain the correct answer
	public List<ObjectSequence> goodItems;

	public bool RandomizeItems;

	#endregion

	#region private vars

	/// <summary>
	/// Holds one entry per good item. If two good items share an index, that index is listed twice
	/// and each hit removes only one copy.
	/// </summary>
	private List<uint> goodItemIndexes = new List<uint>(); 
	
	private Randomizer rndItems;

	private bool canClick;
	
	// sound manager and sound clips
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
		foreach( GameObject relistenButton in relistenButtons )
		{
			relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
		}
		
		// Draws values from the count of itemSequences and uses them as child indexes, so each
		// sequence needs at least that many children.
		rndItems = new Randomizer(itemSequences, true);
		
		DoAsk();
	}

	void DoRelisten(GameObject target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// get the sender's index
			int index = System.Array.IndexOf(relistenButtons,target);

			// Relisten button i plays clip i, so relistenButtons and requirementClips share one
			// order.
			if( !sManager.IsPlaying(requirementClipsList[index]) )
			{
				requirementClipsList[index].Play();
			}
		}
	}
	
	void DoAsk()
	{
		RegisterQuestion();

		// collect the indexes of the good items
		foreach( ObjectSequence goodItem in goodItems )
		{
			// Read from the good items' current children at the moment of asking.
			goodItemIndexes.Add(goodItem.CurrentChildIndex);
		}

		// parse through all the itemSequences and add the necessary components
		foreach( ObjectSequence itemSequence in itemSequences )
		{
			// set the image child and collider to a random one
			if(RandomizeItems)
				itemSequence.setCurrentChildIndex(rndItems.getRandom());
		
			// get the composite collider and set the items to have no individual colliders
			itemSequence.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<PolygonCollider2D>().usedByComposite = true;
	
			// add falling rigid body
			Rigidbody2D body = itemSequence.gameObject.AddComponent<Rigidbody2D>();
			// set the type to static because we dont need it to fall immidiately
			body.bodyType = RigidbodyType2D.Static;

			// create the compositeColider and set it to polygon mode
			CompositeCollider2D composite = itemSequence.gameObject.AddComponent<CompositeCollider2D>();
			// Polygons gives filled shapes, so clicks inside the outline hit, not just clicks on
			// the edge.
			composite.geometryType = CompositeCollider2D.GeometryType.Polygons;

			// add the mouse script
			itemSequence.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ItemClicked;
		}

		// setup and enable the sounds
		sManager.CleanUp ();
		sManager.StopAll ();

		canClick = true;
	}
	
	void ItemClicked(ObjectSequence target, MouseEventType type)
	{
		if( type == MouseEventType.MouseUp && canClick )
		{
			// see if the target is in the list
			
			if( goodItemIndexes.Contains(target.CurrentChildIndex) )
			{
				// stop further clicks
				canClick = false;
				
				// Unsubscribing stops an item that was already found from scoring again.
				target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= ItemClicked;

				// so we know the answer is good now :)
				Debug.Log("Good!");
				goodFXSoundClip.Play();

				// turn on the check button child ( toggle it )
				target.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);

				// remove the item's index from the candidates
				goodItemIndexes.Remove(target.CurrentChildIndex);
				

				// register answer with the question class
				RegisterAnswer(target.CurrentChildIndex,true);

				// do the full bang ( figuratively speaking that is... )
				ParticleSystemCleaner ps = Instantiate(goodFX, target.transform.position, Quaternion.identity);
				ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
				
			}
			else if( IsUniqueBadAnswer(target.CurrentChildIndex) )
			{
				// otherwise, register the bad answer with the Question class
				RegisterAnswer(target.CurrentChildIndex,false);
				// and let anybody know...
				Debug.Log("Bad!");
				badFXSoundClip.Play();
			}
		}
	}
	
	// when the particle system fx is done...
	void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
	{
		// check if the game should end, because all possible good items have been found
		if( goodItemIndexes.Count == 0 )
		{
			// Count reaches zero only after every good index has been removed. Otherwise the same
			// items stay on screen and only a new question is registered.
			Debug.Log("END GAME!");
			// kill the gameobject INTEGRALLY
			die();
		}
		else // otherwise, keep going
		{
			// reregister the question
			RegisterQuestion();
			// enable the user to click again:
			canClick = true;
		}
	}
}
