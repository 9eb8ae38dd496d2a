/*
 * Plays a two-set find-the-letter game built from FindLetterInWordSet components. Set 0 asks for
 * "c" and set 1 for "a", and both sets hold the words "cat" and "apple". Set 0 takes a wrong box
 * and then the right one; the test checks that only the right box shows its Check mark and that
 * the game moves to set 1. One click in set 1 must finish the game in the Outro with a score of
 * 50.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class FindTheLetterInWordTests {
	[Fact]
	public void ChecksEachWordWithTheLetterAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<FindTheLetterinWordGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.sets = new GameObject[2];
		foreach (int i in new[] { 0, 1 }) {
			var set = Build.Add<FindLetterInWordSet>("Set" + i);
			game.sets[i] = set.gameObject;
			// Empty clip and button arrays keep the sets free of requirement audio and relisten
			// buttons.
			set.requirementClips = new AudioClip[0];
			set.reListenButtons = new GameObject[0];
			set.letterSequence = Build.Seq("Letter", set.transform, new[] { "c", "a" }[i]);
			set.itemSequences = new[] { Build.Seq("Item0", set.transform, "cat"), Build.Seq("Item1", set.transform, "apple") };
			set.boxes = new[] { Build.Obj("Box0", set.transform), Build.Obj("Box1", set.transform) };
			foreach (GameObject box in set.boxes) Build.Obj("Check", box.transform, false);
		}
		GameObject[] boxes0 = game.sets[0].GetComponent<FindLetterInWordSet>().boxes, boxes1 = game.sets[1].GetComponent<FindLetterInWordSet>().boxes;
		Host.Run(0.1f);

		Build.Click(boxes0[1], boxes0[0]);
		Assert.True(boxes0[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(boxes0[1].transform.GetChild(0).gameObject.activeSelf);
		// Once set 0 is solved, the run must hide set 0 and show set 1.
		Host.Run(1f);
		Assert.True(game.sets[1].activeSelf);
		Assert.False(game.sets[0].activeSelf);
		// In set 1 a single click on the "apple" box is enough to finish.
		Build.Click(boxes1[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
