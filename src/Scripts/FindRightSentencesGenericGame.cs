/*
 * A single-round game: the sentences whose names contain "g" (in any case) are the correct ones,
 * and the player must click all of them. Start counts them and hooks a click handler to every
 * sentence. Each correct click unhooks that sentence, shows its mark and lowers the count. When
 * the count reaches zero, the final particle effect's done event ends the game.
 */
using UnityEngine;

using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class FindRightSentencesGenericGame : StarsMainGameScript<GameObject> {

	public ParticleSystemCleaner goodFX;
	public AudioClip goodFXClip;
	public AudioClip badFXClip;
		
	public GameObject[] sentences;
	private int goodSentences;
	
	private bool canClick;
	
	private SoundManager sManager;
	private SoundClip goodFXSoundClip;
	private SoundClip badFXSoundClip;
	
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);
		
		goodSentences = 0;
		
		foreach (GameObject sentence in sentences) {
			sentence.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(SentenceClicked);
			
			// For example, sentences named "s1g", "s2", "s3G" give a count of 2.
			if (sentence.name.ToLower().Contains("g")) {
				goodSentences++;	
			}
		}

		DoAsk();
	}
	
	void DoAsk () {		
		RegisterQuestion();
		canClick = true;
	}
	
	void SentenceClicked (GameObject target, MouseEventType type) {
		if (type == MouseEventType.MOUSE_DOWN) {
			if (canClick) {
				// "g" means good answer!
				if (target.name.ToLower().Contains("g")) {
					// Unhooking the handler stops a found sentence from lowering the count a
					// second time.
					target.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(SentenceClicked);
					Debug.Log("Good!");
					goodFXSoundClip.Play();
					RegisterAnswer(target, true);
					
					// The sentence's first child is its found marker.
					target.transform.GetChild(0).gameObject.SetActive(true);
					goodSentences--;
					
					// Uses <= so that zero is treated as finished even if the count was already 0.
					if (goodSentences <= 0) {
						canClick = false;
						ParticleSystemCleaner newgoodFX = Instantiate(goodFX, target.transform.position, Quaternion.identity);
						newgoodFX.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
						
					} else {
						Instantiate(goodFX, target.transform.position, Quaternion.identity);
						// Each remaining correct sentence is counted as a further question.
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
		Debug.Log("END GAME!");
		die();
	}

}
