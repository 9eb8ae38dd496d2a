/*
 * Rounds a percentage down to 0, 50, 75 or 100; for example, 80 gives 75 and 49 gives 0.
 */
namespace EduUtils.Interface {
	public class DefaultStarsScoreGeter : IStarsScoreGeter {
		public int GetScore(int originalScore) {
			if (originalScore < 50) {
				return 0;
			}
			if (originalScore < 75) {
				return 50;
			}
			return originalScore < 100 ? 75 : 100;
		}
	}
}
