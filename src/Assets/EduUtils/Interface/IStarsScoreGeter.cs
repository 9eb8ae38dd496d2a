namespace EduUtils.Interface {
	// Turns a game's percentage of right answers into its stars' score: 0, 50, 75 or 100.
	public interface IStarsScoreGeter {
		int GetScore(int originalScore);
	}
}
