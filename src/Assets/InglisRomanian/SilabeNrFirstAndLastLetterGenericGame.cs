/*
 * Runs a three-stage quiz for each word: the player picks its syllable count, then its first
 * letter, then its last letter. DoAsk picks the next child of itemSequence and reads its
 * SilabeFirstAndLastLetter data. It points the three answer sequences at the expected children
 * with their content hidden, and starts blinking the number answer box. Each correct click stops
 * that stage's blink, reveals the answer and spawns an effect; its completion shows the next
 * stage's panel and starts its blink. After the last letter, the effect either asks the next word
 * or calls die(). canClick stays off from a correct answer until the next stage begins.
 */
using EduUtils.Interface;
using UnityEngine;
using EduUtils.Events;
using System.Collections;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Sound;
using System.Collections.Generic;

public class SilabeNrFirstAndLastLetterGenericGame : StarsMainGameScript<ObjectSequence>
{
    public ParticleSystemCleaner goodFX;
    public AudioClip[] requirementClips;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public GameObject relistenButton;

    public ObjectSequence itemSequence;
    /// <summary>
    /// Syllable-count options; a click is correct when its child index equals goodNumberSequence's.
    /// </summary>
    public ObjectSequence[] numbersSequence;
    public GameObject numbersParent;

    /// <summary>
    /// First-letter options; lastLettersSequence is treated as the same slots by index whenever
    /// letters are written in.
    /// </summary>
    public ObjectSequence[] firstLettersSequence;
    public GameObject firstLetterParent;

    public ObjectSequence[] lastLettersSequence;
    public GameObject lastLetterParent;

    /// <summary>
    /// Answer boxes shown beside the word; each one blinks during its stage and reveals its child
    /// once answered.
    /// </summary>
    public ObjectSequence goodNumberSequence;
    public ObjectSequence goodFirstLetterSequence;
    public ObjectSequence goodLastLetterSequence;
    public bool randomizeItems = false;
    /// <summary>
    /// When set, DoAsk writes the expected letters into the option slots if no option already shows
    /// them.
    /// </summary>
    public bool moreThanSevenLetters;

    int currentItemIndex;
    Randomizer rndItem;
    bool canClick;

    public float blinkTime = 0.4f;
    SilabeFirstAndLastLetter silabeFirstAndLastLetter;
    /// <summary>
    /// The iterators are kept so StopCoroutine can stop the exact blink started for each stage.
    /// </summary>
    IEnumerator blinkNumberBox;
    IEnumerator blinkFirstLetterBox;
    IEnumerator blinkLastLetterBox;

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

        foreach (ObjectSequence seq in numbersSequence)
        {
            seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(NumberSequenceClicked);
        }
        foreach (ObjectSequence seq in firstLettersSequence)
        {
            seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(FirstLetterSequenceClicked);
        }
        foreach (ObjectSequence seq in lastLettersSequence)
        {
            seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(LastLetterSequenceClicked);
        }

        // -1 lets the first sequential DoAsk select child 0, which also indexes
        // requirementClipsList.
        currentItemIndex = -1;
        DoAsk();
    }

    void DoAsk()
    {
        RegisterQuestion();
        // Only the number panel is visible at the start of each word; each letter panel appears
        // after the stage before it.
        firstLetterParent.SetActive(false);
        lastLetterParent.SetActive(false);
        if (randomizeItems)
        {
            currentItemIndex = rndItem.getRandom(false);
        }
        else
        {
            currentItemIndex++;
        }
        itemSequence.setCurrentChildIndex(currentItemIndex);

        silabeFirstAndLastLetter = itemSequence.CurrentChild.GetComponent<SilabeFirstAndLastLetter>();

        // Syllable counts start at 1 and children at 0, so a 3-syllable word selects child 2.
        goodNumberSequence.setCurrentChildIndex(silabeFirstAndLastLetter.numberOfSilabes - 1);

        // ascund raspunsurile
        goodNumberSequence.CurrentChild.SetActive(false);
        // The letter's child index is reused below to check and fill the option slots.
        int firstLetterIndex = GetIndex(silabeFirstAndLastLetter.firstLetter, goodFirstLetterSequence);
        goodFirstLetterSequence.setCurrentChildIndex(firstLetterIndex);
        goodFirstLetterSequence.CurrentChild.SetActive(false);
        int lastLetterIndex = GetIndex(silabeFirstAndLastLetter.lastLetter, goodLastLetterSequence);
        goodLastLetterSequence.setCurrentChildIndex(lastLetterIndex);
        goodLastLetterSequence.CurrentChild.SetActive(false);

        if (moreThanSevenLetters)
        {
            // Picks two distinct slots to overwrite. The second may not already show the first
            // letter, so writing the last letter there can't remove it. The loop only ends when
            // such a second slot exists.
            int randomBadLetter1 = Random.Range(0, firstLettersSequence.Length);
            int randomBadLetter2;
            do
            {
                randomBadLetter2 = Random.Range(0, firstLettersSequence.Length);
            } while (randomBadLetter2 == randomBadLetter1 || (firstLettersSequence[randomBadLetter2].CurrentChildIndex == firstLetterIndex));
            // Writes the first letter into slot 1 only when no first-letter option shows it. Both
            // arrays are updated, so the last-letter stage offers the same slots.
            if (MustChangeLetter(firstLetterIndex))
            {
                firstLettersSequence[randomBadLetter1].setCurrentChildIndex(firstLetterIndex);
                lastLettersSequence[randomBadLetter1].setCurrentChildIndex(firstLetterIndex);
            }

            // This check runs after the first write, so if slot 1 held the only copy of the last
            // letter, it is restored in slot 2.
            if (MustChangeLetter(lastLetterIndex))
            {
                firstLettersSequence[randomBadLetter2].setCurrentChildIndex(lastLetterIndex);
                lastLettersSequence[randomBadLetter2].setCurrentChildIndex(lastLetterIndex);
            }


        }

        numbersParent.SetActive(true);

        // The blink toggles the whole box every blinkTime seconds; with 0.4, one full on/off cycle
        // takes 0.8 seconds.
        blinkNumberBox = BlinkNumberBox();
        StartCoroutine(blinkNumberBox);
        sManager.CleanUp();
        sManager.StopAll();
        canClick = true;
    }

    /// <summary>
    /// Loops until NumberSequenceClicked stops this instance through blinkNumberBox.
    /// </summary>
    private IEnumerator BlinkNumberBox()
    {
        while (true)
        {
            yield return new WaitForSeconds(blinkTime);
            goodNumberSequence.gameObject.SetActive(!goodNumberSequence.gameObject.activeSelf);
        }
    }

    private IEnumerator BlinkFirstLetterBox()
    {
        while (true)
        {
            yield return new WaitForSeconds(blinkTime);
            goodFirstLetterSequence.gameObject.SetActive(!goodFirstLetterSequence.gameObject.activeSelf);
        }
    }

    private IEnumerator BlinkLastLetterBox()
    {
        while (true)
        {
            yield return new WaitForSeconds(blinkTime);
            goodLastLetterSequence.gameObject.SetActive(!goodLastLetterSequence.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Case-insensitive search by child name, so letter "B" matches a child named "b". Returns 0
    /// when nothing matches, so an unmatched letter selects the first child.
    /// </summary>
    int GetIndex(string letter, ObjectSequence letterSequence)
    {
        int index = 0;
        for (int i = 0; i < letterSequence.children.Length; i++)
            if (letterSequence.children[i].name.ToLower() == letter.ToLower())
            {
                index = i;
                break;
            }
        return index;

    }

    void NumberSequenceClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            if (target.CurrentChildIndex == goodNumberSequence.CurrentChildIndex)
            {
                canClick = false;
                StopCoroutine(blinkNumberBox);
                // The blink may have left the box hidden, so it is forced active before its answer
                // is revealed.
                if (!goodNumberSequence.gameObject.activeSelf)
                {
                    goodNumberSequence.gameObject.SetActive(true);
                }
                goodNumberSequence.CurrentChild.SetActive(true);
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);
                ParticleSystemCleaner fx = Instantiate(goodFX, target.CurrentChild.transform.position, Quaternion.identity);
                fx.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(NumbersFX_ParticleSystemDone);
            }
            else if (IsUniqueBadAnswer(target))
            {
                RegisterAnswer(target, false);
                Debug.Log("Bad!");
                badFXSoundClip.Play();
            }
        }
    }

    /// <summary>
    /// Moves to the first-letter stage and registers it as a new question.
    /// </summary>
    void NumbersFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        numbersParent.gameObject.SetActive(false);
        firstLetterParent.gameObject.SetActive(true);
        RegisterQuestion();
        blinkFirstLetterBox = BlinkFirstLetterBox();
        StartCoroutine(blinkFirstLetterBox);
        canClick = true;

    }

    void FirstLetterSequenceClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Letters are compared by child name, while numbers are compared by child index.
            if (target.CurrentChild.name == goodFirstLetterSequence.CurrentChild.name)
            {
                canClick = false;
                StopCoroutine(blinkFirstLetterBox);
                if (!goodFirstLetterSequence.gameObject.activeSelf)
                {
                    goodFirstLetterSequence.gameObject.SetActive(true);
                }
                goodFirstLetterSequence.CurrentChild.SetActive(true);
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);
                ParticleSystemCleaner fx = Instantiate(goodFX, target.CurrentChild.transform.position, Quaternion.identity);
                fx.ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(FirstLetterFX_ParticleSystemDone);
            }
            else if (IsUniqueBadAnswer(target))
            {
                RegisterAnswer(target, false);
                Debug.Log("Bad!");
                badFXSoundClip.Play();
            }
        }
    }

    void FirstLetterFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        // Moves to the last-letter stage and registers it as a new question.
        firstLetterParent.gameObject.SetActive(false);
        lastLetterParent.gameObject.SetActive(true);
        RegisterQuestion();
        blinkLastLetterBox = BlinkLastLetterBox();
        StartCoroutine(blinkLastLetterBox);
        canClick = true;
    }

    void LastLetterSequenceClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            if (target.CurrentChild.name == goodLastLetterSequence.CurrentChild.name)
            {
                canClick = false;
                StopCoroutine(blinkLastLetterBox);
                if (!goodLastLetterSequence.gameObject.activeSelf)
                {
                    goodLastLetterSequence.gameObject.SetActive(true);
                }
                goodLastLetterSequence.CurrentChild.SetActive(true);
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);
                ParticleSystemCleaner fx = Instantiate(goodFX, target.CurrentChild.transform.position, Quaternion.identity);
                // Only the last-letter stage hands off to GoodFX_ParticleSystemDone, which
                // finishes the word.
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

    void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // The current word's clip is replayed only if it is not already playing.
            if (!sManager.IsPlaying(requirementClipsList[currentItemIndex]))
                requirementClipsList[currentItemIndex].Play();
        }
    }

    /// <summary>
    /// True when no first-letter option currently shows the given child index; only
    /// firstLettersSequence is scanned.
    /// </summary>
    bool MustChangeLetter(int letterIndex)
    {
        for (int i = 0; i < firstLettersSequence.Length; i++)
        {
            if (firstLettersSequence[i].CurrentChildIndex == letterIndex)
            {
                return false;
            }
        }
        return true;
    }
}
