/*
 * Plays a two-set game that matches an item with its syllable box. Each item is linked to its box
 * through MatchingBox.macthingBox, and both boxes and items carry an inactive Selected child. The
 * test checks the item's selection mark and a wrong then right box. It also checks the move from
 * set 1 to set 2, and that a match made box-first ends the game in the Outro with a score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MatchObjectsWithSilabesTests {
	[Fact]
	public void MatchesEachSetsItemWithItsSilabeAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<MatchObjectsWithSilabesGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		// Relisten buttons, the finish check by bottom boxes and requirement audio are all
		// switched off, so the test only drives the matching.
		game.hasRelistenButtons = false;
		game.checkFinishByBottomBoxes = false;
		game.requirementClips = new MultiDimensionalAudioClipArray[0];
		game.silabeBoxes = new[] { Build.Obj("BoxA"), Build.Obj("BoxB") };
		game.sets = new[] { Build.Obj("Set1"), Build.Obj("Set2") };
		game.setItems = new MultiDimensionalGameObjectArray[2];
		for (int i = 0; i < 2; i++) {
			Build.Obj("Selected", game.silabeBoxes[i].transform, false);
			var item = Build.Add<MatchingBox>("Item", game.sets[i].transform);
			// Item i is linked to box i; the other box is the wrong pick for that item.
			item.macthingBox = game.silabeBoxes[i];
			Build.Obj("Selected", item.transform, false);
			game.setItems[i] = new MultiDimensionalGameObjectArray(1);
			game.setItems[i].elements[0] = item.gameObject;
		}
		Host.Run(0.1f);

		Build.Click(game.setItems[0][0]);
		Assert.True(game.setItems[0][0].transform.GetChild(0).gameObject.activeSelf);
		Build.Click(game.silabeBoxes[1], game.silabeBoxes[0]);
		Host.Run(1f);
		Assert.True(game.sets[1].activeSelf && !game.sets[0].activeSelf);
		// In set 2 the box is picked before its item, and this order must still count as the
		// match.
		Build.Click(game.silabeBoxes[1], game.setItems[1][0]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
