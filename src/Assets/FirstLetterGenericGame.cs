/*
 * Runs a matching game in which one item from itemSequence is shown at a time and the player
 * clicks the letter whose current child has the same name. Start registers the sounds and mouse
 * handlers once, then DoAsk picks the next item, hides any coloured letters and enables clicks. A
 * correct click blocks further clicks, shows the matching coloured letter and spawns an effect.
 * When that effect finishes, the game either calls die() or asks the next item. Items advance in
 * order or through a Randomizer, depending on randomizeItems.
 */
using EduUtils.Interface;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Sound;
using System.Collections.Generic;

public class FirstLetterGenericGame : StarsMainGameScript<ObjectSequence>
{
    public ParticleSystemCleaner goodFX;
    public AudioClip[] requirementClips;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public GameObject relistenButton;

    public ObjectSequence itemSequence;
    public ObjectSequence[] letters;
    public GameObject[] coloredLetters;
    public bool randomizeItems;

    /// <summary>
    /// Index of the shown child in itemSequence; it also indexes requirementClipsList, so
    /// requirementClips must follow the same order as the children.
    /// </summary>
    int currentItemIndex;
    Randomizer rndItem;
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
        requirementClipsList = sManager.addSounds(requirementClips, "VOICE");

        rndItem = new Randomizer(itemSequence.children, true);

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DoRelisten);

        foreach (ObjectSequence letter in letters)
        {
            letter.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(LetterClicked);
        }

        // Starting at -1 lets the first sequential DoAsk advance to child 0.
        currentItemIndex = -1;
        DoAsk();
    }

    private void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // The current item's voice clip is replayed only when it is not already playing, so
            // repeated clicks don't stack it.
            if (!sManager.IsPlaying(requirementClipsList[currentItemIndex]))
                requirementClipsList[currentItemIndex].Play();
        }
    }

    void DoAsk()
    {
        RegisterQuestion();
        if (randomizeItems)
        {
            currentItemIndex = rndItem.getRandom(false);
        }
        else
        {
            currentItemIndex++;
        }
        itemSequence.setCurrentChildIndex(currentItemIndex);

        foreach (GameObject coloredLetter in coloredLetters)
        {
            if (coloredLetter.activeSelf)
                coloredLetter.SetActive(false);
        }
        sManager.CleanUp();
        sManager.StopAll();

        canClick = true;
    }

    void LetterClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            if (target.CurrentChild.name == itemSequence.CurrentChild.name)
            {
                canClick = false;
                Debug.Log("Good!");
                goodFXSoundClip.Play();

                // coloredLetters is matched to letters by index, so the clicked letter's position
                // selects its coloured version.
                int letterIndex = System.Array.IndexOf(letters, target);
                coloredLetters[letterIndex].SetActive(true);

                RegisterAnswer(target, true);
                ParticleSystemCleaner fx = Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
                fx.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(GoodFX_ParticleSystemDone);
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

        if (randomizeItems)
        {
            if (!rndItem.randomRule.hasNumbersLeft())
                isEndGame = true;
        }
        else if (currentItemIndex >= itemSequence.children.Length - 1)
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
