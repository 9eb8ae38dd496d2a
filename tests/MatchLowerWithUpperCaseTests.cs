/*
 * Plays an upper-case/lower-case pairing game with the words A, a, B, b and an unpaired X. Each
 * word holds an inner Off/On sequence, and the Look helper reads its index. The test checks which
 * words turn on for right and wrong picks, and that both pairs end the game in the Outro with a
 * score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MatchLowerWithUpperCaseTests {
	[Fact]
	public void PairsEachUpperWithItsLowerCaseAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<MatchLowerWithUpperCaseGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.words = System.Array.ConvertAll(new[] { "A", "a", "B", "b", "X" }, l => {
			var word = Build.Add<ObjectSequence>("Word" + l);
			// Every word's first child is itself a two-state sequence, where index 0 is Off and
			// index 1 is On.
			word.children = new[] { Build.Seq("w_0_" + l, word.transform, "Off", "On").gameObject };
			return word;
		});
		ObjectSequence Look(int w) { return game.words[w].CurrentChild.GetComponent<ObjectSequence>(); }
		Host.Run(0.1f);

		// Picking A and then the unpaired X must leave A on (index 1) and X off (index 0).
		Build.Click(game.words[0], game.words[4]);
		Assert.Equal(1u, Look(0).CurrentChildIndex);
		Assert.Equal(0u, Look(4).CurrentChildIndex);
		Build.Click(game.words[1]);
		Assert.Equal(1u, Look(1).CurrentChildIndex);
		// The b-then-B order also completes a pair, so a pick may start from either case.
		Build.Click(game.words[3], game.words[2]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
