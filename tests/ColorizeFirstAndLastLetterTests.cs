/*
 * Drives the first-and-last-letter colouring game through two words, then checks the shown
 * letters, the circle colours, the reset between words and the Outro score.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ColorizeFirstAndLastLetterTests {
	[Fact]
	public void ColorsTheFirstThenTheLastLetterOfEachWordAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<ColorizeFirstAndLastLetterGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new[] { Build.Clip(), Build.Clip() };
		game.relistenButton = Build.Obj("Relisten");
		game.yellowSpot = Build.Obj("Yellow");
		game.greenSpot = Build.Obj("Green");
		game.itemSequence = Build.Seq("Items", null, "CAT", "ACT");
		game.itemSequence.children[0].AddComponent<ShuffledLetters>().shuffledLetters = "TCA";
		game.itemSequence.children[1].AddComponent<ShuffledLetters>().shuffledLetters = "CTA";
		game.letters = new ObjectSequence[3];
		game.circles = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) {
			game.letters[i] = Build.Seq("Letter" + i, null, "A", "C", "T");
			game.circles[i] = Build.Seq("Circle" + i, null, "Empty", "Yellow", "Green");
		}
		Host.Run(0.1f);

		// Letter 0 shows T, the first character of CAT's shuffled string TCA.
		Assert.Equal("T", game.letters[0].CurrentChild.name);
		// With CAT laid out as T, C, A, the test expects circle 2 (over A) to be a wrong pick for
		// the first letter, and circle 1 (over C) then to turn Yellow.
		Build.Click(game.circles[2], game.circles[1]);
		Assert.Equal(1u, game.circles[1].CurrentChildIndex);
		Build.Click(game.circles[0]);
		Assert.Equal(2u, game.circles[0].CurrentChildIndex);
		Host.Run(1f);
		Assert.Equal("ACT", game.itemSequence.CurrentChild.name);
		// The circles go back to Empty for the next word.
		Assert.Equal(0u, game.circles[0].CurrentChildIndex);
		Build.Click(game.circles[2], game.circles[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// 75 is 3 * 100 / 4: one wrong first pick among four letter picks.
		Assert.Equal(75, StarsScoreHelper.originalScore);
	}
}
