/*
 * Runs rounds in which the player clicks every box whose word starts with the shown letter. DoAsk
 * activates one set from sets, in order or at random, loads its voice clips and wires up its
 * relisten buttons and boxes. It then counts the items whose current child name starts with the
 * name of the letter child. Each correct box reveals its first child and stops responding. When no
 * good boxes remain an effect plays, and its completion moves to the next set or calls die().
 */
using EduUtils.Interface;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Collections.Generic;

public class FindTheLetterinWordGenericGame : StarsMainGameScript<GameObject>
{
    public ParticleSystemCleaner goodFX;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public GameObject[] sets;
    public bool randomizeSets;

    /// <summary>
    /// Component on the active set; its boxes, itemSequences and reListenButtons are read by
    /// matching index.
    /// </summary>
    FindLetterInWordSet currentSetScript;
    int currentSetIndex;
    Randomizer rndSet;
    int numberOfGoodBoxes;
    bool canClick;

    SoundManager sManager;

    SoundClip goodFXSoundClip;
    SoundClip badFXSoundClip;
    List<SoundClip> requirementClipsList;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXSoundClip = sManager.addSound(goodFXClip);
        badFXSoundClip = sManager.addSound(badFXClip);

        rndSet = new Randomizer(sets, true);

        // -1 lets the first sequential DoAsk activate set 0.
        currentSetIndex = -1;

        DoAsk();
    }

    void DoAsk()
    {
        foreach (GameObject activeSet in sets)
        {
            if (activeSet.activeSelf)
            {
                activeSet.SetActive(false);
            }
        }

        RegisterQuestion();
        if (randomizeSets)
        {
            currentSetIndex = rndSet.getRandom(false);
        }
        else
        {
            currentSetIndex++;
        }

        sets[currentSetIndex].SetActive(true);

        currentSetScript = sets[currentSetIndex].GetComponent<FindLetterInWordSet>();
        requirementClipsList = sManager.addSounds(currentSetScript.requirementClips, "VOICE");

        foreach (GameObject reListenBtn in currentSetScript.reListenButtons)
        {
            reListenBtn.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);
        }

        foreach (GameObject box in currentSetScript.boxes)
        {
            box.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(BoxClicked);
        }

        // Counts the target words. With a letter child named "m", items "map" and "mug" give 2,
        // while "pen" adds nothing.
        numberOfGoodBoxes = 0;
        foreach (ObjectSequence seq in currentSetScript.itemSequences)
        {
            if (seq.CurrentChild.name.StartsWith(currentSetScript.letterSequence.CurrentChild.name))
                numberOfGoodBoxes++;
        }

        sManager.CleanUp();
        sManager.StopAll();

        canClick = true;
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // reListenButtons and requirementClips are matched by index, so each button replays
            // its own clip.
            int relistenIndex = System.Array.IndexOf(currentSetScript.reListenButtons, target);

            if (!sManager.IsPlaying(requirementClipsList[relistenIndex]))
                requirementClipsList[relistenIndex].Play();
        }
    }

    void BoxClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // boxes and itemSequences are parallel arrays, so the box's index selects the word it
            // covers.
            int boxIndex = System.Array.IndexOf(currentSetScript.boxes, target);

            if (currentSetScript.itemSequences[boxIndex].CurrentChild.name.StartsWith(currentSetScript.letterSequence.CurrentChild.name))
            {
                // Removing the handler stops a second click on an already found box from
                // decrementing the count again.
                target.GetComponent<MouseEventSystem>().MouseEvent -= BoxClicked;
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);
                // The box's first child marks it as found.
                target.transform.GetChild(0).gameObject.SetActive(true);
                numberOfGoodBoxes--;
                if (numberOfGoodBoxes <= 0)
                {
                    // Clicks stay off until the effect finishes and DoAsk runs.
                    canClick = false;
                    ParticleSystemCleaner fx = Instantiate(goodFX, target.transform.position, Quaternion.identity);
                    fx.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
                }
                else
                    RegisterQuestion();
            }
            else if (IsUniqueBadAnswer(target))
            {
                RegisterAnswer(target, false);
                Debug.Log("Bad!");
                badFXSoundClip.Play();
            }
        }
    }

    void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        bool isEndGame = false;

        if (randomizeSets)
        {
            if (!rndSet.randomRule.hasNumbersLeft())
                isEndGame = true;
        }
        else if (currentSetIndex >= sets.Length - 1)
        {
            isEndGame = true;
        }

        if (isEndGame)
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
