namespace EduUtils.Events {
	// What the pointer did: OnMouseDown raises MOUSE_DOWN (ClickDown is the same), OnMouseUp MouseUp,
	// OnMouseUpAsButton CLICK, OnMouseEnter/Over/Exit ENTER/OVER/EXIT.
	public enum MouseEventType {
		CLICK,
		MOUSE_DOWN,
		ClickDown = MOUSE_DOWN,
		MouseUp,
		ENTER,
		OVER,
		EXIT
	}
}
