/*
 * Overlay shown at the start of a game scene. Awake installs FiseScoreGetter in place of the
 * default score getter. Start waits one frame, shows the overlay and plays the instruction voice
 * named after the active scene. The overlay removes itself when the voice's length has passed or
 * when skip is clicked.
 */
using EduUtils.Events;
using EduUtils.gbs;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroForTesting : MonoBehaviour {

    public SpriteRenderer spriteRenderer;

    public GameObject skipButton;
    public SpriteRenderer skipButtonSpriteRenderer;

    private SoundManager sManager;
    private SoundClip thisSound;

    private List<SoundClip> cerinteClipsList;

    void Awake() {
        // Only the default getter is replaced, so a getter installed elsewhere is kept.
        if (StarsScoreHelper.iGeter is DefaultStarsScoreGeter) {
            StarsScoreHelper.iGeter = new FiseScoreGetter();
        }
    }

    // Use this for initialization
    IEnumerator Start() {
        
        // Everything below runs one frame after the scene starts.
        yield return null;
        

        spriteRenderer.enabled = true;
        skipButtonSpriteRenderer.enabled = true;

        sManager = SoundManager.getInstance();

        
        skipButton.AddComponent<MouseEventSystem>().MouseEvent += SkipButtonClick;

        // Clears earlier sounds before this scene's voice is added.
        sManager.CleanUp();
        sManager.StopAll();

        string sceneName = SceneManager.GetActiveScene().name;


        thisSound = GetSound(sceneName);

        // With no sound returned, the game starts at once.
        if (thisSound == null) {
            StartGame();
            yield break;
        }

        // The string-based Invoke is timed to the clip length, so a 4.2 second voice calls
        // StartGame after 4.2 seconds.
        Invoke("StartGame", thisSound.Length);
        thisSound.Play();
    }

    private SoundClip GetSound(string sceneName) {

        AudioClip cerinteClip = Resources.Load<AudioClip>(string.Format("Cerinte_sounds/{0}", sceneName));

        return sManager.addSound(cerinteClip, "VOICE");

    }

    void StartGame() {
        // Deactivating hides the overlay immediately, because Destroy only takes effect at the end
        // of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    private void SkipButtonClick(GameObject target, MouseEventType type) {
        if(type == MouseEventType.CLICK) {
            // Cancels the timed call so the timer and the skip button don't both run StartGame.
            CancelInvoke("StartGame");
            sManager.StopAll();
            StartGame();
        }
    }

}
