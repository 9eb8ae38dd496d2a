using System.Collections.Generic;

namespace EduUtils.GameUtil {
	// The indexes that a Randomizer has not drawn yet.
	public class RandomRule {
		internal readonly List<int> left = new List<int>();
		private readonly int count;

		internal RandomRule(int count) {
			this.count = count;
			Refill();
		}

		public bool hasNumbersLeft() {
			return left.Count > 0;
		}

		internal void Refill() {
			left.Clear();
			for (int i = 0; i < count; i++) {
				left.Add(i);
			}
		}
	}
}
