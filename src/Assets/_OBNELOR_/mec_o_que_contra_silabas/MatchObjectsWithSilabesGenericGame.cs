/*
 * Runs a matching round. Each set shows items, and the player links each item to one of the shared
 * syllable boxes by clicking one and then the other, in either order. The first click highlights
 * child 0 of the clicked object and starts a rubber-band line that Update pulls toward the mouse.
 * The second click is judged through the MatchingBox component on the item. A correct pair draws a
 * fixed line and counts toward goodAnswersCount; on the last pair it plays a particle effect whose
 * callback ends the game or calls DoAsk for the next set.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using UnityEngine;

public class MatchObjectsWithSilabesGenericGame : StarsMainGameScript<string> 
{
    public bool hasRelistenButtons = true;

    public ParticleSystemCleaner goodFX;

    /// <summary>
    /// Indexed [set][button], parallel to setButtons; Start copies it into requirementClipsArray
    /// with the same shape.
    /// </summary>
    public MultiDimensionalAudioClipArray[] requirementClips;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public GameObject[] sets;
    public MultiDimensionalGameObjectArray[] setButtons;
    public MultiDimensionalGameObjectArray[] setItems;
    /// <summary>
    /// Shared by all sets and subscribed once in Start, while set items get their handlers in each
    /// DoAsk.
    /// </summary>
    public GameObject[] silabeBoxes;

    public Material lineRendererMaterial;
    public Color lineRendererColor = Color.black;
    public float lineRendererWidth = 0.1f;

    /// <summary>
    /// Chooses whether a set finishes after as many matches as there are boxes, or as many as the
    /// set has items.
    /// </summary>
    public bool checkFinishByBottomBoxes = true;
    public bool randomizeSets;

    private int currentSetIndex;

    private Randomizer rndSet;

    private bool canClick;

    /// <summary>
    /// At most one of these two is set while a first endpoint is chosen; the next click on the
    /// other kind is judged against it.
    /// </summary>
    GameObject silabeBoxSelected;
    GameObject setItemSelected;

    /// <summary>
    /// Holds only the line that follows the mouse; lines of finished matches are not kept here.
    /// </summary>
    LineRenderer lineRenderer;

    /// <summary>
    /// Starts at -1 for each set; see the finish check in DoGoodAnswer.
    /// </summary>
    int goodAnswersCount;

    SoundManager sManager;
    SoundClip goodFXSoundClip;
    SoundClip badFXSoundClip;
    SoundClip[][] requirementClipsArray;

    void Start()
    {        
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXSoundClip = sManager.addSound(goodFXClip);
        badFXSoundClip = sManager.addSound(badFXClip);

        requirementClipsArray = new SoundClip[requirementClips.Length][];
        for (int i = 0; i < requirementClips.Length; i++)
        {
            requirementClipsArray[i] = new SoundClip[requirementClips[i].elements.Length];

            for (int j = 0; j < requirementClips[i].elements.Length; j++)
            {
                requirementClipsArray[i][j] = sManager.addSound(requirementClips[i][j], "VOICE");
            }
        }

        rndSet = new EduUtils.GameUtil.Randomizer(sets, true);

        foreach (GameObject silabeBox in silabeBoxes)
        {
            silabeBox.GetOrAddComponent<MouseEventSystem>().MouseEvent += SilabeBoxClicked;
        }

        // -1 makes the first sequential increment in DoAsk select set 0.
        currentSetIndex = -1;

        DoAsk();        
    }

    void DoAsk()
    {
        RegisterQuestion();

        // Lines are parented under their set, so hiding the old set hides its lines too.
        foreach (GameObject set in sets)
        {
            if (set.activeSelf) set.SetActive(false);
        }

        if (randomizeSets)
        {
            currentSetIndex = rndSet.getRandom();
        }
        else
        {
            currentSetIndex++;
        }
        sets[currentSetIndex].SetActive(true);

        for (int i = 0; i < setItems[currentSetIndex].Length; i++)
        {
            // Only the shown set's items get a handler, and it is added when the set comes up.
            setItems[currentSetIndex][i].AddComponent<MouseEventSystem>().MouseEvent += SetItemClicked;
        }

        if (hasRelistenButtons)
        {
            for (int i = 0; i < setButtons[currentSetIndex].Length; i++)
            {
                setButtons[currentSetIndex][i].AddComponent<MouseEventSystem>().MouseEvent += SetButtonsClicked;
            }
        }            

        goodAnswersCount = -1;

        sManager.CleanUp();
        sManager.StopAll();

        canClick = true;
    }

    void SetItemClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            if (silabeBoxSelected == null)
            {
                if (setItemSelected == null)
                {
                    // First endpoint: highlight it and start a zero-length line that Update
                    // stretches to the mouse.
                    setItemSelected = target;
                    target.transform.GetChild(0).gameObject.SetActive(true);
                    DestroyLineRenderer();
                    lineRenderer = InitializeLineRenderer(target.transform.position, target.transform.position, lineRenderer);
                }
                else if (target == setItemSelected)
                {
                    // Clicking the selected item again deselects it and drops the line.
                    DestroyLineRenderer();
                    target.transform.GetChild(0).gameObject.SetActive(false);
                    setItemSelected = null;

                }
                else
                {
                    // Clicking another item replaces the selection, moving the highlight and
                    // restarting the line.
                    setItemSelected.transform.GetChild(0).gameObject.SetActive(false);
                    setItemSelected = target;
                    target.transform.GetChild(0).gameObject.SetActive(true);
                    DestroyLineRenderer();
                    lineRenderer = InitializeLineRenderer(target.transform.position, target.transform.position, lineRenderer);
                }
            }
            else
            {
                MatchingBox matchingBox = target.GetComponent<MatchingBox>();

                // An item without a MatchingBox always counts as wrong, with null in the answer
                // key.
                if (matchingBox == null) { DoBadAnswer(target, null); return; }

                if (matchingBox.macthingBox == silabeBoxSelected)
                {
                    // Unsubscribing the matched item keeps it from being chosen again, while the
                    // boxes stay clickable.
                    target.GetComponent<MouseEventSystem>().MouseEvent -= SetItemClicked;
                    DoGoodAnswer(target, silabeBoxSelected);
                }
                else
                {
                    // Both selections stay after a wrong pair, so the player can try another item.
                    DoBadAnswer(target, silabeBoxSelected);                  
                }
            }
        }
    }

    void SilabeBoxClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            if (setItemSelected == null)
            {
                if (silabeBoxSelected == null)
                {
                    silabeBoxSelected = target;
                    target.transform.GetChild(0).gameObject.SetActive(true);
                    DestroyLineRenderer();
                    lineRenderer = InitializeLineRenderer(target.transform.position, target.transform.position, lineRenderer);
                }
                else if (silabeBoxSelected == target)
                {
                    DestroyLineRenderer();
                    target.transform.GetChild(0).gameObject.SetActive(false);
                    silabeBoxSelected = null;
                }
                else
                {
                    silabeBoxSelected.transform.GetChild(0).gameObject.SetActive(false);
                    silabeBoxSelected = target;
                    target.transform.GetChild(0).gameObject.SetActive(true);
                    DestroyLineRenderer();
                    lineRenderer = InitializeLineRenderer(target.transform.position, target.transform.position, lineRenderer);
                }
            }
            else
            {
                // When the item was chosen first, the expected box comes from that item's
                // MatchingBox.
                MatchingBox matchingBox = setItemSelected.GetComponent<MatchingBox>();

                if (matchingBox == null) { DoBadAnswer(target, null); return; }

                if (target == matchingBox.macthingBox)
                {
                    setItemSelected.GetComponent<MouseEventSystem>().MouseEvent -= SetItemClicked;
                    DoGoodAnswer(target, setItemSelected);
                }
                else
                {
                    // The answer key pairs the clicked box with the expected box.
                    DoBadAnswer(target, matchingBox.macthingBox);
                }
            }
        }
    }

    void DoGoodAnswer(GameObject target, GameObject otherTarget)
    {
        Debug.Log("Good!");
        goodFXSoundClip.Play();
        RegisterAnswer(target.name, true);

        target.transform.GetChild(0).gameObject.SetActive(false);

        otherTarget.transform.GetChild(0).gameObject.SetActive(false);

        // Draws the fixed line for this match. Its renderer is not stored, so the
        // DestroyLineRenderer call that follows removes only the mouse-following line.
        InitializeLineRenderer(otherTarget.transform.position, target.transform.position, null);

        DestroyLineRenderer();

        silabeBoxSelected = null;
        setItemSelected = null;

        goodAnswersCount++;
        // With 4 boxes, max is 3 and the count runs 0, 1, 2, 3 over four matches, so the set ends
        // on the fourth.
        int max = checkFinishByBottomBoxes ? silabeBoxes.Length - 1 : setItems[currentSetIndex].Length - 1;
        if (goodAnswersCount >= max)
        {
            canClick = false;
            ParticleSystemCleaner ps = Instantiate(goodFX, target.transform.position, Quaternion.identity);
            ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
        }
        else
        {
            // A new question is registered for each pair still to be matched.
            RegisterQuestion();
            Instantiate(goodFX, target.transform.position, Quaternion.identity);
        }
    } 

    void DoBadAnswer(GameObject target, GameObject otherTarget)
    {
        // Builds the key from the two instance IDs, or null for a missing object, so the same pair
        // always gives the same string for IsUniqueBadAnswer.
        string answer =
            (target != null ? target.GetInstanceID().ToString() : "null") + "_" +
            (otherTarget != null ? otherTarget.GetInstanceID().ToString() : "null");

        if (IsUniqueBadAnswer(answer))
        {
            RegisterAnswer(answer, false);
            Debug.Log("Bad!");
            badFXSoundClip.Play();
        }
    }

    void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        bool endGame = false;
        if (randomizeSets)
        {
            // Random mode ends when the randomizer has no numbers left; order mode ends after the
            // last set.
            if (!rndSet.randomRule.hasNumbersLeft()) endGame = true;
        }
        else
        {
            if (currentSetIndex >= sets.Length - 1) endGame = true;
        }

        if (endGame)
        {
            Debug.Log("END GAME!");
            die();
        }
        else
        {
            DoAsk();
        }  
    }

    LineRenderer InitializeLineRenderer(Vector3 startPosition, Vector3 endPosition, LineRenderer lineRenderer)
    {
        // Each call makes a new object under the current set and returns its renderer; the caller
        // decides whether to keep it.
        GameObject myLine = new GameObject();
        myLine.transform.parent = sets[currentSetIndex].transform;
        myLine.transform.position = startPosition;
        lineRenderer = myLine.AddComponent<LineRenderer>();        
        lineRenderer.material = lineRendererMaterial;
        lineRenderer.startColor = lineRendererColor;
        lineRenderer.endColor = lineRendererColor;
        lineRenderer.startWidth = lineRendererWidth;
        lineRenderer.endWidth = lineRendererWidth;
        lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        lineRenderer.receiveShadows = false;
        lineRenderer.numCapVertices = 6;
        lineRenderer.sortingLayerName = "layer0";
        lineRenderer.sortingOrder = 0;

        // Both ends are set here; a new LineRenderer has two positions by default.
        lineRenderer.SetPosition(0, startPosition);
        lineRenderer.SetPosition(1, endPosition);

        return lineRenderer;
    }

    void DestroyLineRenderer()
    {
        if (lineRenderer != null) 
        {
            Destroy(lineRenderer.gameObject);
            lineRenderer = null;
        }       
    }

    void SetButtonsClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick && hasRelistenButtons)
        {
            // The button's position in its set picks the clip at the same position in
            // requirementClipsArray.
            int index = Array.IndexOf(setButtons[currentSetIndex].elements, target);

            if (!sManager.IsPlaying(requirementClipsArray[currentSetIndex][index]))
            {
                requirementClipsArray[currentSetIndex][index].Play();
            }
        }
    }

    void Update()
    {
        if (canClick)
        {
            if (lineRenderer != null)
            {
                // Converts the mouse to world space with z set to 0, so the line's free end
                // follows the cursor in the 2D plane.
                Vector3 mousePos = EduUtils.Common.EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 0;

                lineRenderer.SetPosition(1, mousePos);
            }
        }
    }
}
