using EduUtils.Visual;

namespace EduUtils.Events {
	// Mouse events whose target is the ObjectSequence on this GameObject.
	public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence> {
		protected override ObjectSequence Target { get { return GetComponent<ObjectSequence>(); } }
	}
}
