using System;
using System.Collections.Generic;

namespace EduUtils.GameUtil {
	// Draws the indexes of an array in random order, each once before the pool is refilled.
	public class Randomizer {
		private static readonly Random random = new Random();

		public RandomRule randomRule;
		private readonly bool noRepeatAfterRefill;
		private int last = -1;

		public Randomizer(Array items) : this(items, false) { }

		// noRepeatAfterRefill: the first index drawn after a refill is not the last one drawn before it.
		public Randomizer(Array items, bool noRepeatAfterRefill) {
			this.noRepeatAfterRefill = noRepeatAfterRefill;
			randomRule = new RandomRule(items.Length);
		}

		public int getRandom() {
			return getRandom(true);
		}

		// refill: once every index was drawn, start over; otherwise there is nothing left to draw (-1).
		public int getRandom(bool refill) {
			List<int> choices = randomRule.left;
			if (!randomRule.hasNumbersLeft()) {
				if (!refill) {
					return -1;
				}
				randomRule.Refill();
				if (noRepeatAfterRefill && choices.Count > 1) {
					choices = choices.FindAll(i => i != last);
				}
			}
			last = choices[random.Next(choices.Count)];
			randomRule.left.Remove(last);
			return last;
		}
	}
}
