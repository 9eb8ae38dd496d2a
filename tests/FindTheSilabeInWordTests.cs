/*
 * Plays a two-set find-the-syllable game. Which words count is set by the game's goodItems list,
 * not by the words' text, because every word is named "Word". Set 0 needs two good boxes and set 1
 * needs one. The test checks the Check marks, the hiding of a solved set, and that the game ends
 * in the Outro with a score of 66.
 */
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FindTheSilabeInWordTests {
	[Fact]
	public void ChecksEachWordWithTheSilabeSetBySetAndEndsInTheOutro() {
		Build.World();
		var game = Build.Add<FindTheSilabeInWordGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		var sets = new FindLetterInWordSet[2];
		for (int k = 0; k < 2; k++) {
			var set = sets[k] = Build.Add<FindLetterInWordSet>("Set" + k);
			set.requirementClips = new[] { Build.Clip() };
			set.reListenButtons = new[] { Build.Obj("Relisten", set.transform) };
			set.itemSequences = new ObjectSequence[3];
			set.boxes = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				set.itemSequences[i] = Build.Seq("Item" + i, set.transform, "Word");
				set.boxes[i] = Build.Obj("Box" + i, set.transform);
				Build.Obj("Check", set.boxes[i].transform, false);
			}
		}
		game.sets = new[] { sets[0].gameObject, sets[1].gameObject };
		// The good words are items 0 and 2 of set 0 and item 1 of set 1, so set 0 stays open until
		// both of its good boxes are clicked.
		game.goodItems = new List<ObjectSequence> { sets[0].itemSequences[0], sets[0].itemSequences[2], sets[1].itemSequences[1] };
		Host.Run(0.1f);

		// Box 1 is a wrong pick clicked twice before the good box 0. The asserts below show that a
		// wrong pick never gets a Check mark.
		Build.Click(sets[0].boxes[1], sets[0].boxes[1], sets[0].boxes[0]);
		Assert.True(sets[0].boxes[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(sets[0].boxes[1].transform.GetChild(0).gameObject.activeSelf);
		// This second good box completes set 0, so after the run the set must be inactive.
		Build.Click(sets[0].boxes[2]);
		Host.Run(1f);
		Assert.False(sets[0].gameObject.activeSelf);
		Build.Click(sets[1].boxes[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		// The expected score covers this whole run, including the repeated wrong click in set 0.
		Assert.Equal(66, StarsScoreHelper.originalScore);
	}
}
