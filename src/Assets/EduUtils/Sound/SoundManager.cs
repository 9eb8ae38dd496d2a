/*
 * Keeps one SoundManager at a time. A hidden object with a private SoundPlayer holds one
 * AudioSource per added clip and runs the clips' coroutines. getInstance builds a new manager when
 * none exists or its object was destroyed, and reset destroys that object itself. Clips stay
 * listed until CleanUp drops the finished ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound {
	// The scene's sounds: one manager a scene, whose object holds an AudioSource for each clip.
	public class SoundManager {
		private static SoundManager instance;

		private readonly MonoBehaviour player;
		private readonly List<SoundClip> sounds = new List<SoundClip>();

		private SoundManager() {
			player = new GameObject("SoundManager").AddComponent<SoundPlayer>();
		}

		public static void reset() {
			if (instance != null) {
				Object.Destroy(instance.player.gameObject);
				instance = null;
			}
		}

		public static SoundManager getInstance() {
			// player == null also holds once Unity has destroyed the object, so a manager whose
			// object went with an old scene is replaced.
			if (instance == null || instance.player == null) {
				instance = new SoundManager();
			}
			return instance;
		}

		public SoundClip addSound(AudioClip clip) {
			return addSound(clip, "SFX");
		}

		public SoundClip addSound(AudioClip clip, string channel) {
			// A null clip gives null, and addSounds then keeps that null at its index in the
			// returned list.
			if (clip == null) {
				return null;
			}
			AudioSource source = player.gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			SoundClip sound = new SoundClip(this, source, channel);
			sounds.Add(sound);
			return sound;
		}

		public List<SoundClip> addSounds(AudioClip[] clips, string channel) {
			List<SoundClip> list = new List<SoundClip>();
			foreach (AudioClip clip in clips) {
				list.Add(addSound(clip, channel));
			}
			return list;
		}

		public bool IsPlaying(SoundClip sound) {
			return sound.IsPlaying;
		}

		public AudibleSound Play(SoundClip sound) {
			// A clip that CleanUp dropped is listed again here, so StopAll reaches it again.
			if (!sounds.Contains(sound)) {
				sounds.Add(sound);
			}
			player.StartCoroutine(sound.PlayToEnd());
			return sound;
		}

		public IEnumerator PlayWithDelay(SoundClip sound, float delay) {
			yield return new WaitForSeconds(delay);
			Play(sound);
		}

		public void StopAll() {
			foreach (SoundClip sound in sounds) {
				sound.Stop();
			}
		}

		// Drops the sounds that have finished playing.
		public void CleanUp() {
			// A clip that was never played stays in the list.
			sounds.RemoveAll(sound => sound.HasPlayed && !sound.IsPlaying);
		}

		private class SoundPlayer : MonoBehaviour { }
	}
}
