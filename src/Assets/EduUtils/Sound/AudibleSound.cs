using System;

namespace EduUtils.Sound {
	// A sound that tells when it has played to its end.
	public class AudibleSound {
		public event Action<AudibleSound> SoundComplete;

		protected void RaiseSoundComplete() {
			if (SoundComplete != null) {
				SoundComplete(this);
			}
		}
	}
}
