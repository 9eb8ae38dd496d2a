/*
 * Shows one child of children at a time. setCurrentChildIndex stores the index, activates the
 * child at it and deactivates every other child. Awake applies the serialized index, so with the
 * default 0 only the first child starts visible.
 */
using UnityEngine;

namespace EduUtils.Visual {
	// Shows one of its children at a time: the current one.
	public class ObjectSequence : MonoBehaviour {
		public GameObject[] children;
		[SerializeField] private uint currentChildIndex;

		public GameObject CurrentChild { get { return children[currentChildIndex]; } }
		public uint CurrentChildIndex { get { return currentChildIndex; } }

		void Awake() {
			setCurrentChildIndex(currentChildIndex);
		}

		public void setCurrentChildIndex(int index) {
			setCurrentChildIndex((uint)index);
		}

		public void setCurrentChildIndex(uint index) {
			currentChildIndex = index;
			for (int i = 0; i < children.Length; i++) {
				children[i].SetActive(i == index);
			}
		}
	}
}
