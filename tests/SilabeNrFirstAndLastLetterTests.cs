/*
 * Plays a two-item game that asks, for each word, the number of syllables, then the first letter,
 * then the last letter. "Ab" has 1 syllable and the letters a and b; "Bba" has 2 syllables and the
 * letters b and a. The test checks that the answer boxes stay hidden until answered, that the
 * steps run in order, and that the run moves to the second word. The game must end in the Outro
 * with a score of 83.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class SilabeNrFirstAndLastLetterTests {
	[Fact]
	public void AsksSilabesThenFirstAndLastLetterAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<SilabeNrFirstAndLastLetterGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButton = Build.Obj("R");
		game.itemSequence = Build.Seq("Items", null, "Ab", "Bba");
		foreach (int i in new[] { 0, 1 }) {
			var item = game.itemSequence.children[i].AddComponent<SilabeFirstAndLastLetter>();
			item.numberOfSilabes = i + 1;
			// For i = 0, "ab".Substring(0,1) gives a and "ba".Substring(0,1) gives b; for i = 1,
			// they give b and a.
			item.firstLetter = "ab".Substring(i, 1); item.lastLetter = "ba".Substring(i, 1);
		}
		Transform n = (game.numbersParent = Build.Obj("N")).transform, f = (game.firstLetterParent = Build.Obj("F")).transform, l = (game.lastLetterParent = Build.Obj("L")).transform;
		ObjectSequence[] ns = game.numbersSequence = new[] { Build.Seq("N1", n, "1", "2"), Build.Seq("N2", n, "1", "2") };
		// Number button 0 shows "1" and button 1 shows "2".
		ns[1].setCurrentChildIndex(1);
		ObjectSequence[] fs = game.firstLettersSequence = new[] { Build.Seq("FA", f, "a"), Build.Seq("FB", f, "b") };
		ObjectSequence[] ls = game.lastLettersSequence = new[] { Build.Seq("LA", l, "a"), Build.Seq("LB", l, "b") };
		game.goodNumberSequence = Build.Seq("GoodN", null, "1", "2");
		game.goodFirstLetterSequence = Build.Seq("GoodF", null, "a", "b");
		game.goodLastLetterSequence = Build.Seq("GoodL", null, "a", "b");
		Host.Run(0.1f);
		// the game's object comes before its answer boxes: the answers stay hidden until the child gives them
		foreach (ObjectSequence answer in new[] { game.goodNumberSequence, game.goodFirstLetterSequence, game.goodLastLetterSequence })
			Assert.False(answer.CurrentChild.activeSelf);

		// A wrong 2 and then the right 1 must show the good-number answer at child 0.
		Build.Click(ns[1], ns[0]);
		Assert.True(game.goodNumberSequence.children[0].activeSelf);
		Host.Run(1f);
		// Once the number is solved, the first-letter buttons' parent must be shown.
		Assert.True(f.gameObject.activeSelf);
		Build.Click(fs[0]);
		Host.Run(1f);
		// The last letter of "Ab" is b, so ls[1] is the right pick and moves the game to "Bba".
		Build.Click(ls[1]);
		Host.Run(1f);
		Assert.Equal("Bba", game.itemSequence.CurrentChild.name);
		// Each answer for "Bba" (2, b, a) is followed by a run, so each step can finish before the
		// next click.
		foreach (ObjectSequence s in new[] { ns[1], fs[1], ls[0] }) { Build.Click(s); Host.Run(1f); }

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(83, StarsScoreHelper.originalScore);
	}
}
