/*
 * Plays a typing game for "al" and "le" with two letter slots, four letter buttons and a check
 * button (bifa). The test covers a wrong word and a retype, and checks the move to the next word.
 * The game must end in the Outro with a score of 50.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class TypeWordsTests {
	[Fact]
	public void TypesEachWordAndEndsInTheOutro() {
		Build.World();
		string[] abc = { "a", "l", "e", "x" };
		var game = Build.Add<TypeWordsGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = game.badFXClip = Build.Clip();
		game.requirementClips = new AudioClip[0];
		game.itemSequence = Build.Seq("Items", null, "al", "le");
		game.letters = new[] { Build.Seq("L0", null, abc), Build.Seq("L1", null, abc) };
		game.buttonSequences = new ObjectSequence[4];
		for (int i = 0; i < 4; i++) {
			game.buttonSequences[i] = Build.Seq("B" + i, null, abc);
			// Button i shows abc[i], so the buttons are a, l, e and x.
			game.buttonSequences[i].setCurrentChildIndex(i);
		}
		game.bifaButton = Build.Obj("Bifa");
		var b = game.buttonSequences;
		Host.Run(0.1f);

		// The run is a, e, check (wrong), then x and l; afterwards slot 1 must show l, and the
		// next check accepts "al".
		Build.Click(b[0], b[2], game.bifaButton.transform, b[3], b[1]);
		Assert.Equal("l", game.letters[1].CurrentChild.name);
		Build.Click(game.bifaButton);
		Host.Run(1f);
		Assert.Equal("le", game.itemSequence.CurrentChild.name);
		// With "le" as the current item, slot 0 must be inactive.
		Assert.False(game.letters[0].gameObject.activeSelf);
		// "le" is typed l then e, and checked.
		Build.Click(b[1], b[2], game.bifaButton.transform);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
