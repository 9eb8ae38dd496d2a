/*
 * Wraps one AudioSource for the SoundManager. Play goes through the manager, which runs PlayToEnd
 * as a coroutine on its own object. The clip raises SoundComplete when playback ends, unless a
 * later play or a Stop came first.
 */
using System.Collections;
using UnityEngine;

namespace EduUtils.Sound {
	// A clip of the SoundManager, played through its own AudioSource.
	public class SoundClip : AudibleSound {
		public readonly string channel;
		internal readonly AudioSource source;
		private readonly SoundManager manager;
		private int plays;

		internal SoundClip(SoundManager manager, AudioSource source, string channel) {
			this.manager = manager;
			this.source = source;
			this.channel = channel;
		}

		public float Length { get { return source.clip.length; } }
		internal bool IsPlaying { get { return source.isPlaying; } }
		internal bool HasPlayed { get { return plays > 0; } }

		public void Play() {
			manager.Play(this);
		}

		internal IEnumerator PlayToEnd() {
			// Each start and each Stop bumps plays. If a clip is played twice, the first coroutine
			// holds 1 while plays is already 2, so only the second play raises completion.
			int play = ++plays;
			source.Play();
			while (source.isPlaying) {
				yield return null;
			}
			if (play == plays) {
				RaiseSoundComplete();
			}
		}

		internal void Stop() {
			plays++;
			source.Stop();
		}
	}
}
