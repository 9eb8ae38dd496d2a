/*
 * Intro scene. It shows the two images and plays the instruction voice for the game chosen in
 * LoadHelper. It then moves on to that game either when the voice finishes or when the continue
 * button is clicked.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;

public class Intro : MonoBehaviour {

    public GameObject _continueButton;

    public SpriteRenderer _leftImageRenderer;
    public SpriteRenderer _rightImageRenderer;
    
    public void Start() {

        Sprite _leftImage = Resources.Load<Sprite>(string.Format("Intro_images/{0}", LoadHelper._leftImage));
        Sprite _rightImage =  Resources.Load<Sprite>(string.Format("Intro_images/{0}", LoadHelper._rightImage));
        
        _leftImageRenderer.sprite = _leftImage;
        _rightImageRenderer.sprite = _rightImage;

        SoundManager.reset();

        // The voice clip is looked up by the same name as the game scene to be loaded.
        var _cerinteAudio = Resources.Load<AudioClip>(string.Format("Cerinte_sounds/{0}", LoadHelper.selectedGameName));

        var thisSound = SoundManager.getInstance().addSound(_cerinteAudio, "VOICE");
        SoundManager.getInstance().Play(thisSound).SoundComplete += OnSoundComplete;
       
        _continueButton.AddComponent<MouseEventSystem>().MouseEvent += DoContinue;
    }

    private void OnSoundComplete(AudibleSound sound) {
        // The end of the voice is treated as a continue click, so both paths share the loading
        // guard below.
        DoContinue(null, MouseEventType.CLICK);
    }

    private void DoContinue(GameObject target, MouseEventType type) {
        if (type == MouseEventType.CLICK) {
            // Whichever of voice-end or click comes second does nothing while the first load is
            // running.
            if (Navigator.getInstance().isLoading)
                return;

            Navigator.getInstance().LoadLevel(LoadHelper.selectedGameName);
        }
    }
}
