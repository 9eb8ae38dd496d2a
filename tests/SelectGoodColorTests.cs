/*
 * Plays a game with three color buttons over the objects "arc", "mal" and "casa". For each object
 * the test expects one button, End, Start, Middle or End again, to be accepted. Only one wrong
 * click is made, and the game must end in the Outro with a score of 66.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class SelectGoodColorTests {
	[Fact]
	public void PicksWhereTheLetterIsAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<SelectGoodColorGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButton = Build.Obj("Relisten");
		game.objectToColorizeSequence = Build.Seq("Objects", null, "arc", "mal", "casa");
		game.colorButtons = new[] { Build.Obj("Start"), Build.Obj("Middle"), Build.Obj("End") };
		var c = game.colorButtons;
		Host.Run(0.1f);

		// End is the wrong pick for "arc" and Start the right one.
		Build.Click(c[2], c[0]);
		Host.Run(1f);
		Assert.Equal("mal", game.objectToColorizeSequence.CurrentChild.name);
		Build.Click(c[1]);
		Host.Run(1f);
		Assert.Equal("casa", game.objectToColorizeSequence.CurrentChild.name);
		Build.Click(c[2]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// The single wrong click on "arc" is part of the run that this score covers.
		Assert.Equal(66, StarsScoreHelper.originalScore);
	}
}
