/*
 * Drives the count-and-colour game over two objects of three circles each, then checks the circle
 * colours, the letter shown between steps, the next object and the Outro score.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CountAndColorizeTests {
	[Fact]
	public void ColorizesTheCirclesOfEachObjectAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<CountAndColorizeGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.requirementClips = new[] { Build.Clip(), Build.Clip() };
		game.relistenButton = Build.Obj("Relisten");
		game.letter = Build.Obj("Letter");
		game.silabeObjectSequence = Build.Seq("Objects", null, "O1", "O2");
		foreach (GameObject o in game.silabeObjectSequence.children)
			o.AddComponent<ColoredCircles>().circles = System.Array.ConvertAll(new[] { "b", "r", "g" }, n => Build.Seq(n, o.transform, "Grey", "Blue", "Red"));
		ObjectSequence[] c = game.silabeObjectSequence.children[0].GetComponent<ColoredCircles>().circles;
		Host.Run(0.1f);

		Build.Click(c[2], c[0], c[1]);
		Assert.Equal(1u, c[0].CurrentChildIndex);
		Host.Run(1f);
		Assert.True(game.letter.activeSelf);
		Assert.False(c[2].gameObject.activeSelf);
		Build.Click(c[0], c[1]);
		Assert.Equal(2u, c[1].CurrentChildIndex);
		Host.Run(1f);
		Assert.Equal(1u, game.silabeObjectSequence.CurrentChildIndex);
		// The circles are read again from the second object once the sequence has moved on.
		c = game.silabeObjectSequence.children[1].GetComponent<ColoredCircles>().circles;
		Build.Click(c[0], c[1]);
		Host.Run(1f);
		Build.Click(c[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// die divides with integers, so a score such as 2 * 100 / 3 gives 66, not 67.
		Assert.Equal(66, StarsScoreHelper.originalScore);
	}
}
