/*
 * Drives the silabe-counting game over two objects with three number buttons, then checks the
 * button's Check mark, its reset and the Outro score.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class CountSilabesTests {
	[Fact]
	public void CountsTheSilabesOfEachObjectAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<CountSilabesGenericGame>("Game");
		game.goodFX = Build.FX();
		// One clip serves as both the good and the bad sound.
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButton = Build.Obj("Relisten");
		game.silabeObjectSequence = Build.Seq("Objects", null, "masa", "pix");
		game.silabeObjectSequence.children[0].AddComponent<NumberOfSilabes>().numberOfSilabes = 2;
		game.silabeObjectSequence.children[1].AddComponent<NumberOfSilabes>();
		game.numberButtons = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			game.numberButtons[i] = Build.Obj("N" + i);
			Build.Obj("Label", game.numberButtons[i].transform);
			// Label is child 0 and the hidden Check is child 1, which the asserts read.
			Build.Obj("Check", game.numberButtons[i].transform, false);
		}
		var n = game.numberButtons;
		Host.Run(0.1f);

		Build.Click(n[2], n[1]);
		Assert.True(n[1].transform.GetChild(1).gameObject.activeSelf);
		Host.Run(1f);
		Assert.Equal("pix", game.silabeObjectSequence.CurrentChild.name);
		Assert.False(n[1].transform.GetChild(1).gameObject.activeSelf);
		Build.Click(n[0]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// The first object had a wrong first click (N2): 1 * 100 / 2 = 50.
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
