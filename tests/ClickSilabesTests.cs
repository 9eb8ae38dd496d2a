/*
 * Drives the silabe-clicking game through two items by clicks, then checks the marks, the move to
 * the next item and the Outro score.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class ClickSilabesTests {
	[Fact]
	public void MarksEachGoodSilabeAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<ClickSilabesGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButton = Build.Obj("Relisten");
		game.silabeObjectSequence = Build.Seq("Items", null, "Item1", "Item2");
		GameObject Box(int item, string name) {
			GameObject box = Build.Obj(name, game.silabeObjectSequence.children[item].transform);
			Build.Obj("Check", box.transform, false);
			return box;
		}
		// Item 0 gets a box the test treats as bad and one as good; item 1 gets only a good one.
		GameObject bad = Box(0, "b1"), good1 = Box(0, "g1"), good2 = Box(1, "g1");
		Host.Run(0.1f);

		// The first click on item 0 is the bad box, so that item's first answer is wrong even
		// though good1 follows.
		Build.Click(bad, bad, good1);
		Assert.False(bad.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(good1.transform.GetChild(0).gameObject.activeSelf);
		Host.Run(1f);
		Assert.Equal("Item2", game.silabeObjectSequence.CurrentChild.name);
		Build.Click(good2);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// One item of two had a right first answer: 1 * 100 / 2 = 50.
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
