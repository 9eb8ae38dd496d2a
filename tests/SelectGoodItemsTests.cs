/*
 * Plays a pick-the-good-items game with four slots, with and without item randomization. Each slot
 * shows one of four pictures, and each picture holds a Plain/Check sequence whose Plain child has
 * a PolygonCollider2D. The good items are the slots first showing pictures 0 and 2. The test finds
 * slots by the picture they show after start, so it works whichever way randomization goes. After
 * a wrong pick and both good picks, the game must end in the Outro with a score of 50.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class SelectGoodItemsTests {
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ChecksEachGoodItemAndEndsInTheOutro(bool randomizeItems) {
		Build.World();
		var game = Build.Add<SelectGoodItemsGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.relistenButtons = new GameObject[0];
		game.RandomizeItems = randomizeItems;
		game.itemSequences = new ObjectSequence[4];
		for (int k = 0; k < 4; k++) {
			var seq = game.itemSequences[k] = Build.Seq("Item" + k, null, "I0", "I1", "I2", "I3");
			// Before start, slot k shows picture k.
			seq.setCurrentChildIndex(k);
			foreach (GameObject picture in seq.children) {
				var img = picture.AddComponent<ObjectSequence>();
				img.children = new[] { Build.Obj("Plain", img.transform), Build.Obj("Check", img.transform) };
				// The collider sits on the Plain child, the one that is shown before a pick.
				img.children[0].AddComponent<PolygonCollider2D>();
			}
		}
		game.goodItems = new List<ObjectSequence> { game.itemSequences[0], game.itemSequences[2] };
		Host.Run(0.1f);

		// the slots that show a good picture (I0, I2) and one that does not
		ObjectSequence[] good = game.itemSequences.Where(s => s.CurrentChildIndex % 2 == 0).ToArray();
		ObjectSequence bad = game.itemSequences.First(s => s.CurrentChildIndex == 1);
		// The good slot is clicked twice after one wrong pick; the second click must leave it on
		// Check.
		Build.Click(bad, good[0], good[0]);
		Assert.Equal("Check", good[0].CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name);
		Host.Run(1f);
		// One good pick out of two must not end the game.
		Assert.NotEqual("Outro", Build.Scene);
		Build.Click(good[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
