/*
 * Plays a sentence-to-word linking game. Each box has a Selected child at index 0 and an Anchor
 * child at index 1, and each sentence has a MatchingBox that points at its word. The test checks
 * the sentence's selection mark, a wrong and then a right word, and a word-first link. The game
 * must end in the Outro with a score of 50.
 */
using EduUtils.Common;
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class MatchSentenceWithWordTests {
	[Fact]
	public void LinksEachSentenceToItsWordAndEndsInTheOutro() {
		Build.World();
		var cam = Build.Add<Camera>("Camera");
		// The game gets a Camera with an EDUCam component whose attachedCamera points back at that
		// Camera.
		cam.gameObject.AddComponent<EDUCam>().attachedCamera = cam;
		var game = Build.Add<MatchSentenceWithWordGenericGame>("Game");
		game.goodFX = Build.FX();
		game.goodFXClip = Build.Clip();
		game.badFXClip = Build.Clip();
		// Child order matters: the assertions read the Selected mark as child 0.
		GameObject Box(string name) {
			GameObject box = Build.Obj(name);
			Build.Obj("Selected", box.transform, false);
			Build.Obj("Anchor", box.transform);
			return box;
		}
		game.words = new[] { Box("W1"), Box("W2") };
		game.sentences = new[] { Box("S1"), Box("S2") };
		for (int i = 0; i < 2; i++) game.sentences[i].AddComponent<MatchingBox>().macthingBox = game.words[i];
		Host.Run(0.1f);

		Build.Click(game.sentences[0]);
		Assert.True(game.sentences[0].transform.GetChild(0).gameObject.activeSelf);
		Host.Run(0.1f);
		Build.Click(game.words[1], game.words[0]);
		// After the right word is linked, the sentence's Selected mark must be cleared.
		Assert.False(game.sentences[0].transform.GetChild(0).gameObject.activeSelf);
		// The second pair is linked word first and then sentence.
		Build.Click(game.words[1], game.sentences[1]);
		Host.Run(1f);

		Assert.Equal("Outro", Build.Scene);
		Assert.Equal(50, StarsScoreHelper.originalScore);
	}
}
