/*
 * Score screen. Start registers the star sound, hides both buttons and starts DisplayStars.
 * DisplayStars reads the score unless testing, waits one second, then scales every star in with a
 * staggered delay. The first count stars are lit, each with a sound and particles. Two seconds
 * later the next and reload buttons slide in.
 */
using UnityEngine;

using System.Collections;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;

using EduUtils.Interface.Navigation;
using EduUtils.Sound;

using EduUtils.Interface;

public class Outro : MonoBehaviour {

    [Header("References")]
    public ParticleSystemCleaner starsFX;
    public AudioClip starFXClip;

    public GameObject reloadButton;
    public GameObject nextButton;

    public ObjectSequence[] starSequence;

    [Header("Settings")]
    public bool testing;
    [Range(0, 100)]
    [SerializeField]
    private int SCORE;

    /// <summary>
    /// Registered once in Start and reused for every lit star.
    /// </summary>
    SoundClip starFXSoundClip;

    /// <summary>
    /// Child index that shows the lit state in each star's ObjectSequence.
    /// </summary>
    private const int STAR_INDEX = 1;

    //Scale timing value
    private const float SCALE_DELAY_FACTOR = 0.5f;

    //middle index in the starSequence array
    private const int MIDDLE_INDEX = 1;

    //final middle star scale
    private const float MIDDLE_SCALE_END_VALUE = 1.1f;
    
    /// <summary>
    /// Scale ease type
    /// </summary>
    public Ease EASY_TYPE = Ease.Linear;

    /// <summary>
    /// Star scale effect duration
    /// </summary>
    public float SCALE_DURATION = 0.5f;

    /// <summary>
    /// Star final scale
    /// </summary>
    public float SCALE_END_VALUE = 1f;

    /// <summary>
    /// Array position equals the number of stars lit. Only exact matches count, because IndexOf
    /// compares whole values.
    /// </summary>
    private readonly int[] scores = {
        0, 
        50, 
        75, 
        100
    };

    public void Start() {
        
        starFXSoundClip = SoundManager.getInstance().addSound(starFXClip, "SFX");

        nextButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoNext;
        nextButton.SetActive(false);
        reloadButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoReload;
        reloadButton.SetActive(false);

        StartCoroutine(DisplayStars());
    }

    public IEnumerator DisplayStars() {
        
        if(!testing) {
          SCORE = StarsScoreHelper.GetScore();
        }
        
        yield return new WaitForSeconds(1.0f);

        // SCORE 75 gives count 2, so stars 0 and 1 light up. A score not in the table, such as 60,
        // gives -1 and lights none.
        int count = System.Array.IndexOf(scores, SCORE);
        

        for (int i = 0; i < starSequence.Length; i++) {

            // Star 2 gets a 1.0 second delay. Its sound and particles reuse the same delay, so
            // they coincide with its scale-in.
            float rewardDelay = SCALE_DELAY_FACTOR * i;
            // From(0) grows each star from nothing. The middle star ends at 1.1, the others at
            // SCALE_END_VALUE.
            starSequence[i].transform.DOScale(i == MIDDLE_INDEX ? MIDDLE_SCALE_END_VALUE : SCALE_END_VALUE, SCALE_DURATION).From(0).SetEase(EASY_TYPE).SetDelay(rewardDelay);

            if (i < count) {
                starSequence[i].setCurrentChildIndex(STAR_INDEX);
                StartCoroutine(SoundManager.getInstance().PlayWithDelay(starFXSoundClip, rewardDelay));
                StartCoroutine(DoSpawnStars(starSequence[i].transform, rewardDelay));
            }
        }

        // Counted from when the tweens were scheduled, not from when they finish.
        yield return new WaitForSeconds(2.0f);

        nextButton.SetActive(true);
        // Slides in from off screen: next moves from x 12 to 7.4, reload from -10.72 to -8.56.
        nextButton.transform.DOMoveX(7.4f, 0.5f).SetEase(Ease.OutExpo).From(12f);
        reloadButton.SetActive(true);
        reloadButton.transform.DOMoveX(-8.56f, 0.5f).SetEase(Ease.OutExpo).From(-10.72f);
    }

    private IEnumerator DoSpawnStars(Transform target, float delay) {

        yield return new WaitForSeconds(delay);
        
        // Uses this object's rotation, not the target's.
        Instantiate(starsFX, target.position, transform.rotation);

    }

    private void DoReload(GameObject target, MouseEventType type) {
        if (type == MouseEventType.CLICK) {
            if (Navigator.getInstance().isLoading) return;

            // Replays the scene that Navigator recorded as previous.
            Navigator.getInstance().LoadLevel(Navigator.getInstance().previouseScene);
        }
    }

    private void DoNext(GameObject target, MouseEventType type) {
        if (type == MouseEventType.CLICK) {
            if (Navigator.getInstance().isLoading) return;

            Navigator.getInstance().LoadLevel("VirtualRevista");
        }
    }
}
