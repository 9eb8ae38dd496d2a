/*
 * Drives the silabe-completing game through two items with letter buttons and the Bifa button,
 * then checks the filled slots, the move to the next item and the Outro score.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CompleteSilabesTests {
	[Fact]
	public void SpellsEachItemWithTheButtonsAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<CompleteSilabesGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.bifaButton = Build.Obj("Bifa");
		game.itemSequence = Build.Seq("Items", null, "ma", "am");
		game.buttonSequences = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) {
			game.buttonSequences[i] = Build.Seq("Button", null, "m", "a", "x");
			// Button i starts on child i, so the three buttons show m, a and x, matching the names
			// given to them below.
			game.buttonSequences[i].setCurrentChildIndex(i);
		}
		game.letters = new MultiDimensionalSpriteArray[2];
		for (int i = 0; i < 2; i++) {
			game.letters[i] = new MultiDimensionalSpriteArray(2);
			for (int j = 0; j < 2; j++) {
				Transform item = game.itemSequence.children[i].transform;
				var slot = Build.Seq("Slot", item, "m", "a", "x");
				// Each slot is a letter sequence with a blinking square beside it.
				slot.gameObject.AddComponent<BlinkingSquareController>().blinkingSquare = Build.Obj("Square", item);
				game.letters[i].elements[j] = slot;
			}
		}
		GameObject m = game.buttonSequences[0].gameObject, a = game.buttonSequences[1].gameObject, x = game.buttonSequences[2].gameObject;
		Host.Run(0.1f);

		Build.Click(a, m, game.bifaButton, x, x, m, a);
		Assert.Equal("a", game.letters[0][1].CurrentChild.name);
		Build.Click(game.bifaButton);
		Host.Run(1f);
		Assert.Equal("am", game.itemSequence.CurrentChild.name);
		Build.Click(a, m, game.bifaButton);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// Only the second item was spelled right at first: 1 * 100 / 2 = 50.
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
