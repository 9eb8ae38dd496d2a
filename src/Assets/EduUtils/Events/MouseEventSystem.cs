using UnityEngine;

namespace EduUtils.Events {
	// Mouse events whose target is this GameObject.
	public class MouseEventSystem : GenericMouseEvent<GameObject> {
		protected override GameObject Target { get { return gameObject; } }
	}
}
