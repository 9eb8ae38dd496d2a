/*
 * Runs a single pairing round. The player taps two word sequences whose shown children name the
 * same word, matching pairs until only badWordCount unmatched words remain. DoAsk subscribes every
 * word and, in random mode, gives each one a random child from a randomizer over the first word's
 * children. A match locks both words and highlights them, and the final match plays a particle
 * effect whose callback always ends the game.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.UI;

public class MatchLowerWithUpperCaseGenericGame : StarsMainGameScript<ObjectSequence> 
{
    public ParticleSystemCleaner goodFX;

    public AudioClip goodFXClip;
    public AudioClip badFXClip;    

    /// <summary>
    /// Number of words allowed to stay unmatched when the round ends.
    /// </summary>
    public int badWordCount = 1;

    public ObjectSequence[] words;
    public bool randomizeWords;

    private Randomizer rndWord;

    private ObjectSequence selectedWord;

    private int numberOfWordsRemaining;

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

        // Built from the first word's children, so every word needs the same child layout.
        rndWord = new Randomizer(words[0].children, true);

        DoAsk();
    }

    void DoAsk()
    {
        foreach(ObjectSequence word in words)
        {
            SequenceMouseEvent sME = word.gameObject.AddComponent<SequenceMouseEvent>();
            sME.MouseEvent += WordClicked;

            if(randomizeWords) word.setCurrentChildIndex(rndWord.getRandom());
        }

        numberOfWordsRemaining = words.Length;
        canClick = true;
    }

    void WordClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUp && canClick)
        {
            if (selectedWord == null)
            {
                RegisterQuestion();
                selectedWord = target;

                // Child index 1 of the shown child's sequence marks a word as selected; 0 clears
                // it.
                selectedWord.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
            }
            else if (selectedWord == target)
            {
                // Tapping the selected word again registers it as correct and deselects it.
                RegisterAnswer(target, true);
                selectedWord.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
                selectedWord = null;
            }
            else
            {
                // Compares the third underscore-separated part of each child name
                // case-insensitively, so names like a_b_Casa and c_d_casa match; each name needs
                // at least two underscores.
                string s1 = selectedWord.CurrentChild.name.Split('_')[2].ToLower();
                string s2 = target.CurrentChild.name.Split('_')[2].ToLower();                

                if (s1 == s2)
                {
                    target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= WordClicked;
                    selectedWord.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= WordClicked;
                                       
                    target.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
                    selectedWord = null;

                    Debug.Log("Good!");
                    goodFXSoundClip.Play();
                    RegisterAnswer(target, true);
                    // With 7 words and badWordCount 1, three matches leave 1 word, and the round
                    // ends.
                    numberOfWordsRemaining -= 2;
                    if (numberOfWordsRemaining <= badWordCount)
                    {
                        canClick = false;
                        ParticleSystemCleaner ps = Instantiate(goodFX, target.transform.position, Quaternion.identity);
                        ps.ParticleSystemDone += GoodFX_ParticleSystemDone;
                    }
                    else
                    {
                        Instantiate(goodFX, target.transform.position, Quaternion.identity);
                    }
                }
                else
                {
                    // A wrong pair keeps the selection, and it is registered and sounded only when
                    // IsUniqueBadAnswer accepts the tapped word.
                    if (IsUniqueBadAnswer(target))
                    {
                        RegisterAnswer(target, false);
                        Debug.Log("Bad!");
                        badFXSoundClip.Play();
                    }                    
                }
            }          
        }
    }

    void GoodFX_ParticleSystemDone(ParticleSystemEvent target)
    {
        // There is only one round, so the end of the effect always finishes the game.
        Debug.Log("END GAME!");
        die();
    }
}
