using System;
using System.Collections.Generic;

namespace EduUtils.Common {
	// One row of a jagged array that the inspector can show.
	[Serializable]
	public class MultiDimensionalArray<T> {
		public T[] elements;

		public MultiDimensionalArray(int size) {
			elements = new T[size];
		}

		public T this[int index] { get { return elements[index]; } }

		public int Length { get { return elements.Length; } }

		public IEnumerator<T> GetEnumerator() {
			return ((IEnumerable<T>)elements).GetEnumerator();
		}
	}
}
