/*
 * Plays a first-letter game with two items, "A" and "B". Clicking the matching letter shows that
 * item's colored letter. The run then moves to the next item and hides the previous colored
 * letter, and after the last item the game ends in the Outro with a score of 50.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class FirstLetterTests {
	[Fact]
	public void ColorsTheFirstLetterOfEachItemAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<FirstLetterGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new[] { Build.Clip(), Build.Clip() };
		game.relistenButton = Build.Obj("Relisten");
		game.itemSequence = Build.Seq("Items", null, "A", "B");
		// Letter and colored-letter arrays are in the same order as the items, so index 0 belongs
		// to "A" and index 1 to "B".
		game.letters = new[] { Build.Seq("LetterA", null, "A"), Build.Seq("LetterB", null, "B") };
		game.coloredLetters = new[] { Build.Obj("ColoredA", null, false), Build.Obj("ColoredB", null, false) };
		Host.Run(0.1f);

		Build.Click(game.letters[1], game.letters[0]);
		Assert.True(game.coloredLetters[0].activeSelf);
		Host.Run(1f);
		Assert.Equal("B", game.itemSequence.CurrentChild.name);
		// Moving to item "B" must hide the colored letter shown for "A".
		Assert.False(game.coloredLetters[0].activeSelf);
		Build.Click(game.letters[1]);
		Assert.True(game.coloredLetters[1].activeSelf);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
