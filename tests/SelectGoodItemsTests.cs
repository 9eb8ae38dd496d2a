using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class SelectGoodItemsTests {
	[Fact]
	public void ChecksEachGoodItemAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<SelectGoodItemsGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButtons = new GameObject[0];
		game.itemSequences = new ObjectSequence[3];
		for (int k = 0; k < 3; k++) {
			var seq = game.itemSequences[k] = Build.Seq("Item" + k, null, "I0", "I1", "I2");
			seq.setCurrentChildIndex(k);
			var img = seq.CurrentChild.AddComponent<ObjectSequence>();
			img.children = new[] { Build.Obj("Plain", img.transform), Build.Obj("Check", img.transform) };
			img.children[0].AddComponent<PolygonCollider2D>();
		}
		var s = game.itemSequences;
		game.goodItems = new List<ObjectSequence> { s[0], s[2] };
		Host.Run(0.1f);

		Build.Click(s[1], s[0], s[0]);
		Assert.Equal("Check", s[0].CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name);
		Host.Run(1f);
		Assert.NotEqual("Outro", Build.Scene);
		Build.Click(s[2]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
