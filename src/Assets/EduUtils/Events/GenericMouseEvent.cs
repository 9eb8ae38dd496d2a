using UnityEngine;

namespace EduUtils.Events {
	// Turns the engine's mouse messages on its object into MouseEvent calls with the target that the subclass names.
	public abstract class GenericMouseEvent<T> : MonoBehaviour {
		public delegate void MouseDelegate(T target, MouseEventType type);
		public event MouseDelegate MouseEvent;

		protected abstract T Target { get; }

		void OnMouseDown() { Raise(MouseEventType.MOUSE_DOWN); }
		void OnMouseUp() { Raise(MouseEventType.MouseUp); }
		void OnMouseUpAsButton() { Raise(MouseEventType.CLICK); }
		void OnMouseEnter() { Raise(MouseEventType.ENTER); }
		void OnMouseOver() { Raise(MouseEventType.OVER); }
		void OnMouseExit() { Raise(MouseEventType.EXIT); }

		void Raise(MouseEventType type) {
			if (MouseEvent != null) {
				MouseEvent(Target, type);
			}
		}
	}
}
