/*
 * Plays two sets of the check-the-box game by clicks, then checks the Check marks, the move to the
 * next set and the Outro score.
 */
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class CheckGoodBetweenTwoTests {
	[Fact]
	public void ChecksTheBoxOfTheItemNamedByTheTextAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<CheckGoodBetweenTwoGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		game.sets = new CheckGoodBetweenTwoSet[2];
		foreach (int i in new[] { 0, 1 }) {
			var set = game.sets[i] = Build.Add<CheckGoodBetweenTwoSet>("Set" + i);
			set.text = Build.Seq("Text", set.transform, new[] { "cat", "dog" }[i]);
			set.items = new[] { Build.Seq("Item0", set.transform, "cat"), Build.Seq("Item1", set.transform, "dog") };
			set.boxes = new[] { Build.Obj("Box0", set.transform), Build.Obj("Box1", set.transform) };
			// Each box gets a hidden Check child, and the asserts read it as child 0 to see
			// whether the box was marked.
			foreach (GameObject box in set.boxes) Build.Obj("Check", box.transform, false);
		}
		Host.Run(0.1f);

		// Set 0's text is cat, so box 1 (dog) is a wrong first answer before the right box 0.
		Build.Click(game.sets[0].boxes[1], game.sets[0].boxes[0]);
		Assert.True(game.sets[0].boxes[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(game.sets[0].boxes[1].transform.GetChild(0).gameObject.activeSelf);
		Host.Run(1f);
		Assert.True(game.sets[1].gameObject.activeSelf);
		Assert.False(game.sets[0].gameObject.activeSelf);
		Build.Click(game.sets[1].boxes[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// One set of two had a right first answer: 1 * 100 / 2 = 50.
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
