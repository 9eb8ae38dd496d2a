/*
 * Runs a matching game between sentences and words. Each item's first child is its highlight, and
 * its second child is the anchor for a line. Picking an item on one side highlights it and starts
 * a line that Update drags to the pointer. Clicking an item on the other side then checks whether
 * the sentence's MatchingBox points to the word. A correct pair leaves a fixed line between the
 * two anchors and adds to the match count. Once the count reaches the length of the side chosen by
 * leftSideWinCondition, clicks are closed and an effect's completion calls die().
 */
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Events;
using EduUtils.Visual;

public class MatchSentenceWithWordGenericGame : EduUtils.Interface.StarsMainGameScript<GameObject>
{

 	public EduUtils.Visual.ParticleSystemCleaner goodFX;
	public UnityEngine.AudioClip goodFXClip;
	public UnityEngine.AudioClip badFXClip;
	
	public GameObject[] sentences;
	public GameObject[] words;

	public Material lineRendererMaterial;
	public Color lineRendererColor = Color.black;
	public float lineRendererWidth = 0.1f;

	//win condition, match the right side or the left hand side - works with same number of content on both sides
	public bool leftSideWinCondition = true;
	//bool to check if the player can continue to interact
	private bool canClick;

	/// <summary>
	/// At most one of sentenceSelected and wordSelected is set at a time, because each click
	/// handler only selects on its own side while the other side is empty.
	/// </summary>
	private GameObject sentenceSelected;
	private GameObject wordSelected;
	/// <summary>
	/// Holds only the line that follows the pointer; lines drawn for correct pairs are kept
	/// elsewhere and are never destroyed here.
	/// </summary>
	private LineRenderer lineRenderer;

	private int goodAnswersCount;

	EduUtils.Sound.SoundManager sManager;
	EduUtils.Sound.SoundClip goodFXSoundClip;
	EduUtils.Sound.SoundClip badFXSoundClip;


      void Start()
      {
        EduUtils.Sound.SoundManager.reset();
        sManager = EduUtils.Sound.SoundManager.getInstance();

		goodFXSoundClip = sManager.addSound(goodFXClip);
		badFXSoundClip = sManager.addSound(badFXClip);

		foreach (GameObject sentence in sentences)
      	{
      		sentence.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(SentenceClicked);
      	}

      	foreach (GameObject word in words)
      	{
      		word.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(WordClicked);
      	}

        DoAsk();
      }


      void DoAsk ()
      {
      	RegisterQuestion();
      	canClick = true;
      }

	/// <summary>
	/// With no word picked, a click selects, switches or unselects a sentence. With a word picked,
	/// it tests this sentence against that word.
	/// </summary>
	void SentenceClicked(GameObject target, MouseEventType type) 
    {

    	if(type == MouseEventType.ClickDown && canClick)
    	{
      		if(wordSelected == null)
      		{
      			if(sentenceSelected == null)
      			{
      				sentenceSelected = target;
      				target.transform.GetChild(0).gameObject.SetActive(true);
      				DestroyLineRenderer();
      				// Start and end both sit on the anchor at first, and Update then moves the end
      				// to the pointer. Passing the field as the out argument stores the new line in
      				// it.
      				InitializeLineRenderer(target.transform.GetChild(1).position, target.transform.GetChild(1).position, out lineRenderer);
      			}
      			else if(target == sentenceSelected)
      			{
      				// Clicking the selected sentence again cancels the selection and its line.
      				DestroyLineRenderer();
      				target.transform.GetChild(0).gameObject.SetActive(false);
      				sentenceSelected = null;
      			}
      			else
      			{
	      			sentenceSelected.transform.GetChild(0).gameObject.SetActive(false);
      				sentenceSelected = target;
      				target.transform.GetChild(0).gameObject.SetActive(true);
	      			DestroyLineRenderer();
      				InitializeLineRenderer(target.transform.GetChild(1).position, target.transform.GetChild(1).position, out lineRenderer);
      			}
      		}
      		else
      		{
      			MatchingBox matchinBox = target.GetComponent<MatchingBox>();

				// A sentence matches only when its own MatchingBox names the selected word.
				if(matchinBox.macthingBox == wordSelected)
				{
					target.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(SentenceClicked);
					DoGoodAnswer(target, wordSelected);
				}
				else
				{
					// On a miss the selections are kept, so the player can try another sentence,
					// and each wrong target is scored only once.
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

	/// <summary>
	/// This mirrors SentenceClicked for words, except that the match test reads the MatchingBox of
	/// the already selected sentence.
	/// </summary>
	void WordClicked(GameObject target, MouseEventType type) 
    {

    	if(type == MouseEventType.ClickDown && canClick)
    	{
      		if(sentenceSelected == null)
      		{
      			if(wordSelected == null)
      			{
      				wordSelected = target;
      				target.transform.GetChild(0).gameObject.SetActive(true);
	      			DestroyLineRenderer();
      				InitializeLineRenderer(target.transform.GetChild(1).position, target.transform.GetChild(1).position, out lineRenderer);
      			}
      			else if(wordSelected == target)
      			{
	      			DestroyLineRenderer();
      				target.transform.GetChild(0).gameObject.SetActive(false);
      				wordSelected = null;
      			}
      			else
      			{
	      			wordSelected.transform.GetChild(0).gameObject.SetActive(false);
      				wordSelected = target;
      				target.transform.GetChild(0).gameObject.SetActive(true);
	      			DestroyLineRenderer();
      				InitializeLineRenderer(target.transform.GetChild(1).position, target.transform.GetChild(1).position, out lineRenderer);
      			}
      		}
      		else
      		{
      			MatchingBox matchinBox = sentenceSelected.GetComponent<MatchingBox>();

				if(target == matchinBox.macthingBox)
				{
					// The handler is removed from the sentence, not from the clicked word, so a
					// matched sentence can no longer be picked.
					sentenceSelected.GetComponent<MouseEventSystem>().MouseEvent -= new GenericMouseEvent<GameObject>.MouseDelegate(SentenceClicked);
					DoGoodAnswer(target, sentenceSelected);
				}
				else
				{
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

	/// <summary>
	/// Clears both highlights, draws a fixed line from the earlier pick's anchor to the clicked
	/// item's anchor, removes the pointer-following line, and advances the match count.
	/// </summary>
	void DoGoodAnswer(GameObject target, GameObject otherTarget)
	{
		Debug.Log("Good!");
		goodFXSoundClip.Play();

		RegisterAnswer(target, true);
		target.transform.GetChild(0).gameObject.SetActive(false);
		otherTarget.transform.GetChild(0).gameObject.SetActive(false);

		// The fixed line goes into a local variable, so the DestroyLineRenderer call that follows
		// removes only the pointer-following line.
		LineRenderer localLineRenderer = null;

		InitializeLineRenderer(otherTarget.transform.GetChild(1).position, target.transform.GetChild(1).position, out localLineRenderer);
		
		DestroyLineRenderer();

    	sentenceSelected = null;
    	wordSelected = null;
    	goodAnswersCount++;

    	// With four sentences, five words and leftSideWinCondition true, the game ends on the
    	// fourth correct match.
    	int count = leftSideWinCondition ? sentences.Length : words.Length; 
		if(goodAnswersCount >= count)
		{
			canClick = false;
			Instantiate(goodFX, target.transform.position, Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
		}
		else
		{
			RegisterQuestion();
			// Matches other than the last still play the effect, but without a completion
			// callback.
			Instantiate(goodFX, target.transform.position, Quaternion.identity);
		}
	}

	void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
	{
		Debug.Log("END GAME!");
		die();
	}

	/// <summary>
	/// Creates a new GameObject for each line, placed at the start point. The out parameter shadows
	/// the field, so callers decide whether the line is stored there. Six cap vertices round off
	/// the line ends.
	/// </summary>
	void InitializeLineRenderer(Vector3 startPosition, Vector3 endPosition, out LineRenderer lineRenderer) 
	{
	    GameObject gameObject = new GameObject();

		
		gameObject.transform.position = startPosition;

	    lineRenderer = gameObject.AddComponent<LineRenderer>();
	    lineRenderer.material = lineRendererMaterial;
	    lineRenderer.startColor = lineRendererColor;
	    lineRenderer.endColor = lineRendererColor;
	    lineRenderer.startWidth = lineRendererWidth;
	    lineRenderer.endWidth = lineRendererWidth;
	    lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    	lineRenderer.receiveShadows = false;
	    lineRenderer.numCapVertices = 6;
	    lineRenderer.sortingLayerName = "layer2";

	    lineRenderer.SetPosition(0, startPosition);
	    lineRenderer.SetPosition(1, endPosition);
	    
	}


	/// <summary>
	/// Destroys the whole GameObject that holds the pointer line and clears the field, and does
	/// nothing when there is no line.
	/// </summary>
	void DestroyLineRenderer()
	{
		if(lineRenderer != null)
		{
			Destroy(lineRenderer.gameObject);
			lineRenderer = null;
		}
	}


	/// <summary>
	/// While clicks are open and a pointer line exists, its end follows the mouse each frame.
	/// Setting z to 0 keeps it in the plane of the items.
	/// </summary>
	void Update()
	{
		if(canClick)
		{
			if(lineRenderer != null)
			{
				Vector3 mousePos = EduUtils.Common.EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
				mousePos.z = 0.0f;
				lineRenderer.SetPosition(1, mousePos);
			}
		}
	}
}
