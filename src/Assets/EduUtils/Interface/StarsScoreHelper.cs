namespace EduUtils.Interface {
	// Holds the last game's percentage of right answers and gives the Outro its score.
	public static class StarsScoreHelper {
		public static IStarsScoreGeter iGeter = new DefaultStarsScoreGeter();
		public static int originalScore;

		public static int GetScore() {
			return iGeter.GetScore(originalScore);
		}
	}
}
