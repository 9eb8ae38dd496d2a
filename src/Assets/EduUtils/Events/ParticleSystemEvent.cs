using UnityEngine;

namespace EduUtils.Events {
	// Tells its listeners when the particle effect on its object is done.
	public class ParticleSystemEvent : MonoBehaviour {
		public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);
		public event ParticlySystemDoneDelegate ParticleSystemDone;

		protected void RaiseParticleSystemDone() {
			if (ParticleSystemDone != null) {
				ParticleSystemDone(this);
			}
		}
	}
}
