/*
 * Syllable-ordering game. Each round, DoAsk shows one item and wires up its syllable buttons. A
 * syllable click writes its letters into the next letter slots and hides that button. The bifa
 * button compares the spelled letters with the item name: a match plays the good effect, and a
 * miss registers a wrong answer. Reload restores the round. The good particles finishing move on
 * to the next item, or end the game through die() when none remain.
 */
using EduUtils.Interface;
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.Events;
using System;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class RearangeSilabesGenericGame : StarsMainGameScript<string> {

    public ParticleSystemCleaner goodFX;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;

    public GameObject reloadButton;
    public GameObject bifaButton;

    public ObjectSequence itemSequence;

    /// <summary>
    /// One button set per item, indexed by currentItemIndex in the same order as itemSequence's
    /// children.
    /// </summary>
    public MultiDimensionalSpriteArray[] silabeButtonsSequences;

    /// <summary>
    /// Letter slots are filled from the left, tracked by letterIndex.
    /// </summary>
    public ObjectSequence[] letterSequences;

    public bool randomizeItems;

    private int currentItemIndex;
    private Randomizer rndItem;

    /// <summary>
    /// Set false after a correct answer until the next DoAsk. It blocks syllable, bifa and reload
    /// clicks.
    /// </summary>
    private bool canClick;

    private IEnumerator doClickEffect;

    private int silabeIndex;
    private int letterIndex;

    /// <summary>
    /// Set false when every syllable is placed and the answer is wrong. Reload or the next item
    /// re-enables it.
    /// </summary>
    private bool canClickBifa;

    public float moveWhenLetterIAmount = 0.3f;

    /// <summary>
    /// Captured in Start so ResetLetterSequences can undo the shifts made for the letter i.
    /// </summary>
    private Vector3[] letterOriginalPositions;

    #region SoundManager Initial Defines

    SoundManager sManager;
    SoundClip goodFXSoundClip;
    SoundClip badFXSoundClip;

    #endregion
    
    // Use this for initialization
    void Start() {

        SoundManager.reset();

        sManager = SoundManager.getInstance();
        goodFXSoundClip = sManager.addSound(goodFXClip);
        badFXSoundClip = sManager.addSound(badFXClip);

        letterOriginalPositions = new Vector3[letterSequences.Length];
        for(int i = 0; i < letterSequences.Length; i++) {
            letterOriginalPositions[i] = letterSequences[i].transform.position;
        }

        // Starting at -1 makes the first sequential DoAsk pick index 0.
        rndItem = new Randomizer(itemSequence.children);
        currentItemIndex = -1;

        reloadButton.AddComponent<MouseEventSystem>().MouseEvent += DoReload;
        bifaButton.AddComponent<MouseEventSystem>().MouseEvent += DoBifa;

        DoAsk();
    }

    private void DoAsk() {
        // The question is registered before the next item is chosen.
        RegisterQuestion();

        if(randomizeItems) {
            currentItemIndex = rndItem.getRandom();
        }
        else {
            currentItemIndex++;
        }

        itemSequence.setCurrentChildIndex(currentItemIndex);

        for (int i = 0; i < silabeButtonsSequences[currentItemIndex].elements.Length; i++)
            silabeButtonsSequences[currentItemIndex][i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ButtonClicked;

        ResetLetterSequences();

        silabeIndex = 0;
        letterIndex = 0;
        sManager.CleanUp();
        sManager.StopAll();

        canClickBifa = true;
        canClick = true;
    }

    private void ButtonClicked(ObjectSequence target, MouseEventType type) {
        // The current item's child count caps how many syllables are accepted: an item with 3
        // children takes 3 syllable clicks.
        if(type == MouseEventType.CLICK && canClick && silabeIndex < itemSequence.CurrentChild.transform.childCount) {
            string name = target.CurrentChild.name;
            for(int i = 0; i < target.CurrentChild.name.Length; i++) {
                // The button's current child name is the syllable text, and each character is
                // matched case-insensitively in the slot's children. "ma" fills two slots with m
                // and a.
                int index = GetLetterIndex(name[i].ToString().ToLower(), letterSequences[letterIndex]);
                letterSequences[letterIndex].setCurrentChildIndex(index);
                letterSequences[letterIndex].gameObject.SetActive(true);
                
                // After an i, the current slot moves left by moveWhenLetterIAmount and later slots
                // by twice that; with 0.3 those are -0.3 and -0.6. Shifts add up for each i.
                if(letterSequences[letterIndex].CurrentChild.name.ToLower() == "i") {
                    for(int k = letterIndex; k < letterSequences.Length; k++) {
                        Vector3 pos = letterSequences[k].transform.position;
                        if(k == letterIndex) {
                            pos.x -= moveWhenLetterIAmount;
                        }
                        else {
                            pos.x -= moveWhenLetterIAmount * 2f;
                        }
                        letterSequences[k].transform.position = pos;
                    }
                }

                letterIndex++;
            }

            target.gameObject.SetActive(false);
            silabeIndex++;
        }
    }

    /// <summary>
    /// Returns 0 when nothing matches, so an unknown letter shows the slot's first child.
    /// </summary>
    private int GetLetterIndex(string silabeLetter, ObjectSequence letterSequence) {
        for(int i = 0; i < letterSequence.children.Length; i++) {
            if(letterSequence.children[i].name.ToLower() == silabeLetter) {
                return i;
            }
        }
        return 0;
    }

    private void DoBifa(GameObject target, MouseEventType type) {
        if(type == MouseEventType.CLICK && canClick && canClickBifa) {
            doClickEffect = DoClickEffect();
            StartCoroutine(doClickEffect);
        }
    }

    private IEnumerator DoClickEffect() {
        // Shrinks the button to 0.8 as a press effect, checks the answer, then restores the scale
        // after 0.08 seconds.
        bifaButton.transform.localScale = Vector3.one * 0.8f;

        CheckAnswer();

        yield return new WaitForSeconds(0.08f);
        bifaButton.transform.localScale = Vector3.one;
    }

    private void CheckAnswer() {
        string answer = string.Empty;
        // Concatenates the names of the active filled slots and compares them with the item name,
        // ignoring case. Slots c, a, s, a give "casa", which matches an item named "Casa".
        for(int i = 0; i < letterIndex; i++) {
            if(letterSequences[i].gameObject.activeSelf) {
                answer += letterSequences[i].CurrentChild.name;
            }
        }

        if(itemSequence.CurrentChild.name.ToLower() == answer.ToLower()) {
            canClick = false;
            Debug.Log("Good!");
            goodFXSoundClip.Play();
            RegisterAnswer(answer, true);
            Instantiate(goodFX, bifaButton.transform.position, Quaternion.identity).ParticleSystemDone += GoodFX_ParticleSystemDone;
        }
        else {
            // Whether a miss is registered and the bad sound plays depends on IsUniqueBadAnswer.
            if(IsUniqueBadAnswer(answer)) {
                RegisterAnswer(answer, false);
                Debug.Log("Bad!");
                badFXSoundClip.Play();
            }

            // Bifa stays enabled while syllables remain to be placed.
            if(silabeIndex >= itemSequence.CurrentChild.transform.childCount) {
                canClickBifa = false;
            }
        }
    }

    /// <summary>
    /// The next round waits for the particles to finish. In random mode the game is complete once
    /// the randomizer has no numbers left; in order mode, after the last index.
    /// </summary>
    private void GoodFX_ParticleSystemDone(EduUtils.Events.ParticleSystemEvent target) {
        bool completed = false;
        if(randomizeItems) {
            if(!rndItem.randomRule.hasNumbersLeft()) {
                completed = true;
            }
        }
        else if(currentItemIndex >= itemSequence.children.Length - 1) {
            completed = true;
        }

        if(completed) {
            Debug.Log("END GAME!");
            die();
            return;
        }

        DoAsk();
    }

    private void DoReload(GameObject target, MouseEventType type) {
        if(type == MouseEventType.CLICK && canClick) {

            // Reactivates the hidden buttons; their click handlers stay attached.
            for(int i = 0; i < silabeButtonsSequences[currentItemIndex].elements.Length; i++) {
                if(!silabeButtonsSequences[currentItemIndex][i].gameObject.activeSelf) {
                    silabeButtonsSequences[currentItemIndex][i].gameObject.SetActive(true);
                }
            }

            ResetLetterSequences();

            silabeIndex = 0;
            letterIndex = 0;

            canClickBifa = true;
        }
    }

    /// <summary>
    /// Hides every slot and moves any shifted slot back to its saved position.
    /// </summary>
    private void ResetLetterSequences() {
        //reset letter sequences
        for(int i = 0; i < letterSequences.Length; i++) {

            if(letterSequences[i].gameObject.activeSelf)
                letterSequences[i].gameObject.SetActive(false);
            
            if(letterSequences[i].transform.position != letterOriginalPositions[i])
                letterSequences[i].transform.position = letterOriginalPositions[i];

        }
    }
}
