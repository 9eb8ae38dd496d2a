/*
 * Runs a word-completion round. One item from itemSequence is shown, the player fills its letter
 * slots by tapping letter buttons, and a separate button checks the spelled answer. Start
 * registers the sounds and input handlers once, including an optional relisten button. DoAsk then
 * sets up each item by hiding all slots and starting the blink on the first one. ButtonClicked and
 * the delete button move letterIndex forward and back, and each move shifts the blink through
 * DoSquareBlinking. A correct answer locks input and plays a particle effect, whose completion
 * callback either ends the game or calls DoAsk for the next item.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Sound;

public class CompleteSilabesGenericGame : StarsMainGameScript<string> 
{
    public ParticleSystemCleaner goodFX;

    public GameObject relistenButton;
    public GameObject bifaButton;

    public ObjectSequence itemSequence;
    /// <summary>
    /// Indexed by item: letters[currentItemIndex] holds that item's slots, and each slot is a
    /// sequence whose shown child is the chosen letter.
    /// </summary>
    public MultiDimensionalSpriteArray[] letters;
    /// <summary>
    /// A button whose current child is named x acts as delete; any other button copies its current
    /// child index into the slot.
    /// </summary>
    public ObjectSequence[] buttonSequences;
    public bool randomizeItems;

    /// <summary>
    /// Indexed like the items, so DoRelisten plays the clip at currentItemIndex.
    /// </summary>
    public AudioClip[] requirementClips;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    /// <summary>
    /// Starts at -1 so the first sequential increment in DoAsk gives 0.
    /// </summary>
    private int currentItemIndex;

    private Randomizer rndItem;

    private bool canClick;

    /// <summary>
    /// Seconds between toggles, so one on-off cycle takes twice this: 1 s at the default.
    /// </summary>
    public float blinkTimer = 0.5f;

    /// <summary>
    /// Next slot to fill, ranging from 0 up to the length of the item's name.
    /// </summary>
    int letterIndex;

    IEnumerator doClickEffect;
    IEnumerator doSquareBlink;
    GameObject blinkingSquare;

    SoundManager sManager;
    SoundClip goodFXSoundClip;
    SoundClip badFXSoundClip;
    List<SoundClip> requirementClipsList;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXSoundClip = sManager.addSound(goodFXClip);
        badFXSoundClip = sManager.addSound(badFXClip);        
        requirementClipsList = sManager.addSounds(requirementClips, "VOICE");

        rndItem = new Randomizer(itemSequence.children, true);

        currentItemIndex = -1;

        if (relistenButton != null) relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
        bifaButton.AddComponent<MouseEventSystem>().MouseEvent += DoBifa;
        foreach (ObjectSequence bs in buttonSequences)
        {
            bs.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ButtonClicked;
        }

        DoAsk();        
    }

    void DoAsk()
    {
        RegisterQuestion();

        // Cleared so the equality check in DoSquareBlinking never skips starting the new item's
        // first square.
        blinkingSquare = null;

        if (randomizeItems)
        {
            currentItemIndex = rndItem.getRandom();
        }
        else
        {
            currentItemIndex++;
        }
        itemSequence.setCurrentChildIndex(currentItemIndex);

        // Hides the slots of every item, not only the current one.
        for (int i = 0; i < letters.Length; i++)
        {
            for (int j = 0; j < letters[i].elements.Length; j++)
            {
                if (letters[i][j].gameObject.activeSelf) letters[i][j].gameObject.SetActive(false);
            }
        }

        letterIndex = 0;
        DoSquareBlinking(letterIndex);

        sManager.CleanUp();
        sManager.StopAll();

        canClick = true;
    }

    void DoSquareBlinking(int letterIndex)
    {
        BlinkingSquareController bsc = letters[currentItemIndex][letterIndex].GetComponent<BlinkingSquareController>();

        // If this is the square already blinking, the running coroutine is left alone instead of
        // being restarted.
        if (bsc.blinkingSquare == blinkingSquare) return;

        if (doSquareBlink != null)
        {
            StopCoroutine(doSquareBlink);
            doSquareBlink = null;
            // The stopped blink may have left the old square hidden; forcing it on keeps it
            // visible.
            blinkingSquare.SetActive(true);
        }

        blinkingSquare = bsc.blinkingSquare;

        doSquareBlink = DoSquareBlink(bsc.blinkingSquare);
        StartCoroutine(doSquareBlink);
    }

    IEnumerator DoSquareBlink(GameObject square)
    {
        while (true)
        {
            square.SetActive(!square.activeSelf);
            yield return new WaitForSeconds(blinkTimer);
        }
    }

    void ButtonClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            // Delete steps back one slot, hides it and blinks there; at slot 0 nothing happens.
            if (target.CurrentChild.name == "x")
            {
                if (letterIndex > 0)
                {
                    letterIndex--;
                    letters[currentItemIndex][letterIndex].gameObject.SetActive(false);

                    DoSquareBlinking(letterIndex);
                }
                return;
            }

            // For a four-letter item name, taps fill slots 0 to 3. After that letterIndex is 4,
            // further taps are ignored and the blink stays on the last slot.
            if (letterIndex < itemSequence.CurrentChild.name.Length)
            {
                letters[currentItemIndex][letterIndex].setCurrentChildIndex(target.CurrentChildIndex);
                letters[currentItemIndex][letterIndex].gameObject.SetActive(true);
                letterIndex++;

                if (letterIndex < itemSequence.CurrentChild.name.Length)
                {
                    DoSquareBlinking(letterIndex);
                }
            }
        }
    }

    void DoRelisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            if (!sManager.IsPlaying(requirementClipsList[currentItemIndex]))
            {
                requirementClipsList[currentItemIndex].Play();
            }
        }
    }

    void DoBifa(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            doClickEffect = DoClickEffect();
            StartCoroutine(doClickEffect);
        }
    }

    IEnumerator DoClickEffect()
    {
        // Shrinks the button as pressed feedback; the answer is checked at once, and the scale
        // returns after 0.08 s.
        bifaButton.transform.localScale = Vector3.one * 0.8f;
        
        CheckAnswer();

        yield return new WaitForSeconds(0.08f);

        bifaButton.transform.localScale = Vector3.one;
    }

    void CheckAnswer()
    {
        string answer = string.Empty;
        // Joins the names of the visible slots in order, so slots showing c, a, s, a give casa,
        // which is then compared case-insensitively.
        for (int i = 0; i < letters[currentItemIndex].Length; i++)
        {
            if (letters[currentItemIndex][i].gameObject.activeSelf)
            {
                answer += letters[currentItemIndex][i].CurrentChild.name;
            }
        }

        string word = itemSequence.CurrentChild.name.ToLower();
        if (word == "x") word = "xx";

        if (word == answer.ToLower())
        {
            canClick = false;            

            Debug.Log("Good!");
            goodFXSoundClip.Play();
            RegisterAnswer(answer, true);

            // Stopping the blink and forcing the square on leaves the filled word fully visible
            // during the effect.
            if (doSquareBlink != null)
            {
                StopCoroutine(doSquareBlink);
                doSquareBlink = null;
                blinkingSquare.SetActive(true);
            }

            ParticleSystemCleaner ps = Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
            // Moving to the next item or ending the game waits for this effect to finish.
            ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
        }
        else
        {
            // A wrong answer is registered and sounded only when IsUniqueBadAnswer accepts this
            // answer string.
            if (IsUniqueBadAnswer(answer))
            {
                RegisterAnswer(answer, false);
                Debug.Log("Bad!");
                badFXSoundClip.Play();
            }
        }
    }

    void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        bool endGame = false;
        if (randomizeItems)
        {
            // In random mode the game ends when the randomizer has no numbers left; in order mode
            // it ends after the last child.
            if (!rndItem.randomRule.hasNumbersLeft()) endGame = true;
        }
        else
        {
            if (currentItemIndex >= itemSequence.children.Length - 1) endGame = true;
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
}
