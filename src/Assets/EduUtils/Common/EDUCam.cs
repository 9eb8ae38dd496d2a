/*
 * Each Awake sets the static Instance to that component, so the last one to wake is the one that
 * stays.
 */
using UnityEngine;

namespace EduUtils.Common {
	// Holds the scene's camera.
	public class EDUCam : MonoBehaviour {
		public static EDUCam Instance { get; private set; }
		public Camera attachedCamera;

		void Awake() {
			Instance = this;
		}
	}
}
