using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual {
	// Plays the particle systems of its object and its children; once none is alive, says so and destroys its object.
	public class ParticleSystemCleaner : ParticleSystemEvent {
		private ParticleSystem[] systems;

		void Start() {
			systems = gameObject.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem system in systems) {
				system.Play();
			}
		}

		void Update() {
			foreach (ParticleSystem system in systems) {
				if (system.IsAlive()) {
					return;
				}
			}
			RaiseParticleSystemDone();
			Destroy(gameObject);
		}
	}
}
