/*
 * Drives the letter-colouring game over two items, then checks which letters turn Colored, the
 * move to the next item and the Outro score.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ColorizeLettersTests {
	[Fact]
	public void ColorsEachGoodLetterAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<ColorizeLettersGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.itemSequence = Build.Seq("Items", null, "Item1", "Item2");
		ObjectSequence Letter(int item, string name) {
			var letter = Build.Seq(name, game.itemSequence.children[item].transform, "Plain", "Colored");
			letter.children[0].AddComponent<PolygonCollider2D>();
			return letter;
		}
		ObjectSequence a = Letter(0, "A"), b = Letter(0, "B"), c = Letter(1, "C"), d = Letter(0, "D");
		// A and D are the good letters of item 0 and C is the good letter of item 1; B is the
		// wrong one.
		game.itemSequence.children[0].AddComponent<GoodLetters>().goodLetters = new() { a, d };
		game.itemSequence.children[1].AddComponent<GoodLetters>().goodLetters = new() { c };
		Host.Run(0.1f);

		Build.Click(b, a);
		Assert.Equal(1u, a.CurrentChildIndex);
		Assert.Equal(0u, b.CurrentChildIndex);
		Build.Click(a, d);
		Host.Run(1f);
		Assert.Equal("Item2", game.itemSequence.CurrentChild.name);
		Build.Click(c);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// 66 is 2 * 100 / 3 with integer division, and B, clicked first, is the one wrong first
		// answer.
		Assert.Equal(66, StarsScoreHelper.originalScore);
	}
}
