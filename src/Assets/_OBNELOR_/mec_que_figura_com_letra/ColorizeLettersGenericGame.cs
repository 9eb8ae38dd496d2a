/*
 * Runs a letter-finding round: each item under itemSequence holds letter sequences, and the player
 * taps the ones listed in the item's GoodLetters component. DoAsk picks the item and makes every
 * letter clickable. LetterClicked switches a correct letter to child 1 and drops it from the list.
 * When the list is empty, it locks input and plays a particle effect whose callback ends the game
 * or calls DoAsk.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class ColorizeLettersGenericGame : StarsMainGameScript<ObjectSequence> 
{
    public ParticleSystemCleaner goodFX;

    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public ObjectSequence itemSequence;
    public bool randomizeItems;

    /// <summary>
    /// All letter sequences under the current item; goodLetters is the subset still to be tapped.
    /// </summary>
    ObjectSequence[] allLetters;
    List<ObjectSequence> goodLetters;

    private int currentItemIndex;

    private Randomizer rndItem;

    private bool canClick;

    SoundManager sManager;
    SoundClip goodFXSoundClip;
    SoundClip badFXSoundClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXSoundClip = sManager.addSound(goodFXClip);
        badFXSoundClip = sManager.addSound(badFXClip);

        // In random mode the randomizer picks item indices, and its remaining-number check decides
        // when the game ends.
        rndItem = new Randomizer(itemSequence.children, true);

        currentItemIndex = -1;

        DoAsk();        
    }

    void DoAsk()
    {
        RegisterQuestion();

        if (randomizeItems)
        {
            currentItemIndex = rndItem.getRandom();
        }
        else
        {
            currentItemIndex++;
        }
        itemSequence.setCurrentChildIndex(currentItemIndex);

        allLetters = itemSequence.CurrentChild.GetComponentsInChildren<ObjectSequence>();
        // This is the component's own list, so the removals in LetterClicked shrink it in place.
        goodLetters = itemSequence.CurrentChild.GetComponent<GoodLetters>().goodLetters;
        
        foreach (ObjectSequence letter in allLetters)
        {
            // Merges the shown child's polygon into a composite collider on the letter, which
            // needs the static Rigidbody2D added next, so the whole letter takes clicks.
            letter.CurrentChild.gameObject.GetComponent<PolygonCollider2D>().usedByComposite = true;

            Rigidbody2D rB2D = letter.gameObject.AddComponent<Rigidbody2D>();
            rB2D.bodyType = RigidbodyType2D.Static;

            CompositeCollider2D cC2D = letter.gameObject.AddComponent<CompositeCollider2D>();
            cC2D.geometryType = CompositeCollider2D.GeometryType.Polygons;

            SequenceMouseEvent le = letter.gameObject.AddComponent<SequenceMouseEvent>();
            le.MouseEvent += LetterClicked;
        }

        canClick = true;
    }

    void LetterClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            if (goodLetters.Contains(target))
            {
                Debug.Log("Good!");
                goodFXSoundClip.Play();
                RegisterAnswer(target, true);

                // Child 1 marks the letter as found, and unsubscribing stops further taps on it.
                target.setCurrentChildIndex(1);
                goodLetters.Remove(target);
                target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= LetterClicked;

                if (goodLetters.Count == 0)
                {
                    canClick = false;
                    ParticleSystemCleaner ps = Instantiate(goodFX, itemSequence.CurrentChild.transform.position, Quaternion.identity);
                    ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
                }
                else
                {
                    // Each correct letter that still leaves others to find opens a new question.
                    RegisterQuestion();
                }
            }
            else
            {
                // A wrong letter is registered and sounded only when IsUniqueBadAnswer accepts it.
                if (IsUniqueBadAnswer(target))
                {
                    RegisterAnswer(target, false);
                    Debug.Log("Bad!");
                    badFXSoundClip.Play();
                }
            }
        }
    }

    void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        bool endGame = false;
        if (randomizeItems)
        {
            if (!rndItem.randomRule.hasNumbersLeft()) endGame = true;
        }
        else
        {
            // In order mode the game ends after the last child of itemSequence.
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
