using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FindTheSilabeInWordTests {
	[Fact]
	public void ChecksEachWordWithTheSilabeAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<FindTheSilabeInWordGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		var set = Build.Add<FindLetterInWordSet>("Set");
		set.requirementClips = new[] { Build.Clip() };
		set.reListenButtons = new[] { Build.Obj("Relisten", set.transform) };
		set.itemSequences = new ObjectSequence[3];
		set.boxes = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			set.itemSequences[i] = Build.Seq("Item" + i, set.transform, "Word");
			set.boxes[i] = Build.Obj("Box" + i, set.transform);
			Build.Obj("Check", set.boxes[i].transform, false);
		}
		game.sets = new[] { set.gameObject };
		game.goodItems = new List<ObjectSequence> { set.itemSequences[0], set.itemSequences[2] };
		Host.Run(0.1f);

		Build.Click(set.boxes[1], set.boxes[1], set.boxes[0]);
		Assert.True(set.boxes[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(set.boxes[1].transform.GetChild(0).gameObject.activeSelf);
		Build.Click(set.boxes[2]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
