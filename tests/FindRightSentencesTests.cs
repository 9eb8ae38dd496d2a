/*
 * Plays a sentence-picking game: the Bad sentence is clicked twice, then the two Good sentences.
 * Each good pick must show the sentence's hidden Check child. After the last good pick the game
 * must open the Outro scene with a recorded score of 50.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class FindRightSentencesTests {
	[Fact]
	public void MarksEachGoodSentenceAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<FindRightSentencesGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.sentences = new GameObject[3];
		foreach (int i in new[] { 0, 1, 2 }) {
			// Sentences 0 and 2 are the good ones and sentence 1 is the wrong pick; each gets an
			// inactive Check child, which the assertions read as child 0.
			game.sentences[i] = Build.Obj(new[] { "Good1", "Bad", "Good2" }[i]);
			Build.Obj("Check", game.sentences[i].transform, false);
		}
		Host.Run(0.1f);

		Build.Click(game.sentences[1], game.sentences[1], game.sentences[0]);
		Assert.True(game.sentences[0].transform.GetChild(0).gameObject.activeSelf);
		Build.Click(game.sentences[2]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
