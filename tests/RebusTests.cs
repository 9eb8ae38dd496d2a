/*
 * Plays a two-row rebus in which the letter buttons a, l and x spell each row's RowWord into two
 * letter slots, and a bifa button checks the row. The test walks through repeated and wrong
 * letters and a check, then requires row 0 to hide once solved and row 1 to appear. The game must
 * end in the Outro with a score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class RebusTests {
	[Fact]
	public void SpellsEachRowAndEndsInTheOutro() {
		Build.World();
		string[] abc = { "a", "l", "x" };
		var game = Build.Add<RebusGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButtons = new GameObject[0];
		game.cadre = new[] { Build.Obj("Row0"), Build.Obj("Row1") };
		game.cadre[0].AddComponent<RowWord>().word = "al";
		game.cadre[1].AddComponent<RowWord>().word = "la";
		game.letters = new MultiDimensionalSpriteArray[2];
		for (int i = 0; i < 2; i++)
			game.letters[i] = new MultiDimensionalSpriteArray(0) { elements = new[] { Build.Seq("L", null, abc), Build.Seq("L", null, abc) } };
		game.buttons = new[] { Build.Seq("A", null, abc), Build.Seq("L", null, abc), Build.Seq("X", null, abc) };
		// Button i shows letter i, so b[0] is a, b[1] is l and b[2] is x.
		for (int i = 0; i < 3; i++) game.buttons[i].setCurrentChildIndex(i);
		game.bifaButtons = new[] { Build.Obj("Bifa0"), Build.Obj("Bifa1") };
		var b = game.buttons;
		Host.Run(0.1f);

		// The run is a, a, check, x, l; afterwards slot 1 of row 0 must show l, and the next check
		// accepts the row.
		Build.Click(b[0], b[0], game.bifaButtons[0].transform, b[2], b[1]);
		Assert.Equal("l", game.letters[0][1].CurrentChild.name);
		Build.Click(game.bifaButtons[0]);
		// A solved row is hidden at once, and the next row appears only after the run.
		Assert.False(game.cadre[0].activeSelf);
		Host.Run(1f);
		Assert.True(game.cadre[1].activeSelf);
		// Row 1, "la", is spelled l then a.
		Build.Click(b[1], b[0], game.bifaButtons[1].transform);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
