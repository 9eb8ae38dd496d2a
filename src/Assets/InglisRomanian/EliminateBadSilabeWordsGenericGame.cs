/*
 * Runs rounds in which the player removes every word item that does not belong to the shown
 * number. DoAsk deactivates all sets, then activates the next one in order or at random. It loads
 * that set's voice clips, attaches click handlers and counts the items whose current child name
 * does not start with the name of the set's number child. Each correct click hides that item and
 * its relisten button. When the count reaches zero an effect plays, and its completion starts the
 * next set or calls die().
 */
using EduUtils.Interface;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Collections.Generic;

public class EliminateBadSilabeWordsGenericGame : StarsMainGameScript<ObjectSequence>
{
    public ParticleSystemCleaner goodFX;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public EliminateBadSilabeWordsSet[] sets;
    public bool randomizeSets;

    EliminateBadSilabeWordsSet currentSetScript;
    int currentSetIndex;
    Randomizer rndSet;
    /// <summary>
    /// Items still to remove in the current set; DoAsk counts them and each correct click
    /// decrements the count.
    /// </summary>
    int numberOfBadBoxes;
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
        foreach (EliminateBadSilabeWordsSet activeSet in sets)
        {
            if (activeSet.gameObject.activeSelf)
            {
                activeSet.gameObject.SetActive(false);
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

        sets[currentSetIndex].gameObject.SetActive(true);

        currentSetScript = sets[currentSetIndex].GetComponent<EliminateBadSilabeWordsSet>();
        // The list is replaced for each set, and DoRelisten matches its entries to reListenButtons
        // by index.
        requirementClipsList = sManager.addSounds(currentSetScript.requirementClips, "VOICE");

        foreach (GameObject reListenBtn in currentSetScript.reListenButtons)
        {
            reListenBtn.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);
        }

        numberOfBadBoxes = 0;
        foreach (ObjectSequence seq in currentSetScript.itemSequences)
        {
            seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(ItemClicked);

            // An item is bad when its name lacks the number prefix. With a number child named "2",
            // an item child "2x" stays and "3y" counts as bad.
            if (!seq.CurrentChild.name.StartsWith(currentSetScript.numberSequence.CurrentChild.name))
                numberOfBadBoxes++;
        }

        sManager.CleanUp();
        sManager.StopAll();

        canClick = true;
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            int relistenIndex = System.Array.IndexOf(currentSetScript.reListenButtons, target);

            if (!sManager.IsPlaying(requirementClipsList[relistenIndex]))
                requirementClipsList[relistenIndex].Play();
        }
    }

    void ItemClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            if (!target.CurrentChild.name.StartsWith(currentSetScript.numberSequence.CurrentChild.name))
            {
                // Unsubscribing means this item can't be counted again.
                target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= ItemClicked;
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);
                numberOfBadBoxes--;
                if (numberOfBadBoxes <= 0)
                {
                    // Clicks stay blocked while the final effect plays; DoAsk re-enables them.
                    canClick = false;
                    ParticleSystemCleaner fx = Instantiate(goodFX, target.transform.position, Quaternion.identity);
                    fx.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
                }
                else
                {
                    // Each non-final removal registers another question and plays an effect nobody
                    // waits on. The final removal instead waits for its effect to finish.
                    RegisterQuestion();
                    Instantiate(goodFX, target.transform.position, Quaternion.identity);
                }

                // itemSequences and reListenButtons share indices, so the removed item's relisten
                // button is hidden along with it.
                int itemIndex = System.Array.IndexOf(currentSetScript.itemSequences, target);
                currentSetScript.reListenButtons[itemIndex].SetActive(false);
                target.gameObject.SetActive(false);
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
