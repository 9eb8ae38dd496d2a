/*
 * Plays a syllable-rearranging game for the words "masa" and "asa". Each word has syllable
 * buttons, a check button (bifa), a reload button, and four letter slots showing a, m or s. The
 * test covers a wrong order, a reload and a right order, and checks that a used syllable button
 * hides. The test then checks the move to the next word and that the game ends in the Outro with a
 * score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class RearangeSilabesTests {
	[Fact]
	public void RearangesEachWordAndEndsInTheOutro() {
		Build.World();
		string[] abc = { "a", "m", "s" };
		var game = Build.Add<RearangeSilabesGenericGame>("Game");
		game.goodFX = Build.FX();
		// Good and bad effects share one clip.
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.reloadButton = Build.Obj("Reload");
		game.bifaButton = Build.Obj("Bifa");
		game.itemSequence = Build.Seq("Items", null, "masa", "asa");
		game.silabeButtonsSequences = new MultiDimensionalSpriteArray[2];
		string[][] silabes = { new[] { "sa", "ma" }, new[] { "sa", "a" } };
		for (int i = 0; i < 2; i++) {
			// Each word object gets one child per syllable, named by the syllable.
			foreach (string s in silabes[i]) Build.Obj(s, game.itemSequence.children[i].transform);
			game.silabeButtonsSequences[i] = new MultiDimensionalSpriteArray(0) {
				elements = System.Array.ConvertAll(silabes[i], s => Build.Seq("B", null, s)) };
		}
		// Four slot sequences, each cycling through a, m and s, show the spelled letters.
		game.letterSequences = System.Array.ConvertAll(new string[4], _ => Build.Seq("L", null, abc));
		var b = game.silabeButtonsSequences;
		Host.Run(0.1f);

		// The run goes sa, ma, check (a wrong order), then reload, then ma and sa. After it, the
		// ma button must be hidden and slot 0 must show m.
		Build.Click(b[0][0], b[0][1], game.bifaButton.transform, game.reloadButton.transform, b[0][1], b[0][0]);
		Assert.False(b[0][1].gameObject.activeSelf);
		Assert.Equal("m", game.letterSequences[0].CurrentChild.name);
		Build.Click(game.bifaButton);
		Host.Run(1f);
		Assert.Equal("asa", game.itemSequence.CurrentChild.name);
		// The second word is spelled a then sa, and checked.
		Build.Click(b[1][1], b[1][0], game.bifaButton.transform);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
