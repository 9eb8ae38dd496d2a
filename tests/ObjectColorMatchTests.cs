/*
 * Plays a color-matching game with two top boxes and two bottom boxes, matched by name. Each box's
 * current child holds an Off/On sequence and an inactive Overlay at child index 2, and the Inner
 * helper reads that sequence. The test walks through a selection, a wrong bottom pick and wrong
 * pairs. It then makes the right pairs in both orders, and the game must end in the Outro with a
 * score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ObjectColorMatchTests {
	[Fact]
	public void MatchesEachTopBoxWithItsBottomBoxAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<ObjectColorMatch>("Game");
		game.starsFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		// The top names "Red"/"Blue" and the bottom names "red"/"blue" differ only in letter case,
		// and the test still expects T1/B1 and T2/B2 to be accepted as pairs.
		game.checkMatchingByName = true;
		ObjectSequence Box(string name, string color) {
			ObjectSequence box = Build.Seq(name, null, color);
			box.children[0].AddComponent<ObjectSequence>().children = new[] { Build.Obj("Off", box.children[0].transform), Build.Obj("On", box.children[0].transform) };
			Build.Obj("Overlay", box.children[0].transform, false);
			return box;
		}
		game.topBoxes = new[] { Box("T1", "Red"), Box("T2", "Blue") };
		game.bottomBoxes = new[] { Box("B1", "red"), Box("B2", "blue") };
		ObjectSequence Inner(ObjectSequence box) { return box.CurrentChild.GetComponent<ObjectSequence>(); }
		Host.Run(0.1f);

		Build.Click(game.topBoxes[0]);
		Assert.Equal(1u, Inner(game.topBoxes[0]).CurrentChildIndex);
		// A bottom pick that does not match must reset the selected top box to Off (index 0).
		Build.Click(game.bottomBoxes[1].CurrentChild);
		Assert.Equal(0u, Inner(game.topBoxes[0]).CurrentChildIndex);
		Build.Click(game.topBoxes[1].gameObject, game.bottomBoxes[0].CurrentChild);
		Host.Run(0.5f);
		Build.Click(game.topBoxes[0].gameObject, game.bottomBoxes[1].CurrentChild);
		// After this top-then-bottom pair, the bad clip must not be playing on any AudioSource.
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.clip == game.badFXClip && s.isPlaying);
		Build.Click(game.topBoxes[0].gameObject, game.bottomBoxes[0].CurrentChild);
		// The overlay of the matched bottom box, at child index 2, must stay inactive.
		Assert.False(game.bottomBoxes[0].CurrentChild.transform.GetChild(2).gameObject.activeSelf);
		Host.Run(1f);
		// The last pair is made bottom first, so a match may start from either row.
		Build.Click(game.bottomBoxes[1].CurrentChild, game.topBoxes[1].gameObject);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
