/*
 * Plays a true-or-false game for the items "a" and "f". Clicking a letter button sets the main
 * button to True or False and shows the main letter. The test checks what is shown for a wrong and
 * then a right pick, that the main letter hides on the next item, and that the game ends in the
 * Outro with a score of 50.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class TrueOrFalseTests {
	[Fact]
	public void ShowsTheRightLetterAndButtonForEachItemAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<TrueOrFalseGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		// Main button index 0 is Blank, 1 is True and 2 is False.
		game.mainButtonSequence = Build.Seq("MainButton", null, "Blank", "True", "False");
		game.mainLetterSequence = Build.Seq("MainLetter", null, "A", "F");
		game.itemSequence = Build.Seq("Items", null, "a", "f");
		game.buttonSequences = new[] { Build.Seq("ButtonA", null, "A"), Build.Seq("ButtonF", null, "F") };
		game.letterSequences = new[] { Build.Seq("LetterA", null, "A", "F"), Build.Seq("LetterF", null, "A", "F") };
		// Letter slot 0 shows A and slot 1 shows F.
		game.letterSequences[1].setCurrentChildIndex(1);
		Host.Run(0.1f);

		// For item "a", F is the wrong pick and then A the right one.
		Build.Click(game.buttonSequences[1], game.buttonSequences[0]);
		Assert.Equal("True", game.mainButtonSequence.CurrentChild.name);
		Assert.True(game.mainLetterSequence.gameObject.activeSelf);
		Host.Run(1f);
		Assert.Equal("f", game.itemSequence.CurrentChild.name);
		// Moving to the next item must hide the main letter again.
		Assert.False(game.mainLetterSequence.gameObject.activeSelf);
		Build.Click(game.buttonSequences[1]);
		// For item "f", the F button must show False on the main button and F as the main letter.
		Assert.Equal("False", game.mainButtonSequence.CurrentChild.name);
		Assert.Equal("F", game.mainLetterSequence.CurrentChild.name);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
