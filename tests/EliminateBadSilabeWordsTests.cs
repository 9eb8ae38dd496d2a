/*
 * Drives the word-eliminating game over two sets, then checks which words and relisten buttons
 * hide, the move to the next set, that a wrong click does not end the game, and the Outro score.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class EliminateBadSilabeWordsTests {
	[Fact]
	public void HidesEachWordOfAnotherSilabeCountAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<EliminateBadSilabeWordsGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.sets = new EliminateBadSilabeWordsSet[2];
		foreach (int i in new[] { 0, 1 }) {
			var set = game.sets[i] = Build.Add<EliminateBadSilabeWordsSet>("Set" + i);
			set.requirementClips = new AudioClip[0];
			// The number sequence's single child names the silabe count the set asks for: 1 for
			// set 0, 2 for set 1.
			set.numberSequence = Build.Seq("Number", set.transform, (i + 1).ToString());
			set.itemSequences = new[] { Build.Seq("Item0", set.transform, "2cat"), Build.Seq("Item1", set.transform, "3apple") };
			set.reListenButtons = new[] { Build.Obj("Relisten0", set.transform), Build.Obj("Relisten1", set.transform) };
		}
		Host.Run(0.1f);
		// Set 0 asks for 1 silabe (both words go); set 1 for 2 (2cat stays, a wrong click).

		Build.Click(game.sets[0].itemSequences[0], game.sets[0].itemSequences[1]);
		Assert.False(game.sets[0].itemSequences[0].gameObject.activeSelf);
		Assert.False(game.sets[0].reListenButtons[1].activeSelf);
		Host.Run(1f);
		Assert.True(game.sets[1].gameObject.activeSelf);
		Assert.False(game.sets[0].gameObject.activeSelf);
		Build.Click(game.sets[1].itemSequences[0]);
		Host.Run(1f);
		// The wrong click on 2cat leaves the game running in the Game scene.
		Assert.Equal("Game", Build.Scene);
		Build.Click(game.sets[1].itemSequences[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// 66 is 2 * 100 / 3 with integer division.
		Assert.Equal(66, StarsScoreHelper.originalScore);
	}
}
