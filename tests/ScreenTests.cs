/*
 * Tests the screens around a game. The Intro shows the chosen game's two images and loads the game
 * after its task, or at once on its button. A testing overlay swaps the score getter and removes
 * itself after its task or on skip. The Outro fills stars from the stored score and reloads the
 * game or opens the magazine. The menu marks the selected game, loads a game scene and quits, and
 * the book opens the magazine. A verify button fades under the pointer. The helpers set the static
 * state each screen reads before it starts.
 */
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ScreenTests {
	static Intro StartIntro() {
		Build.World("Intro");
		// The Intro reads these LoadHelper values when it starts, so they are set before the
		// component is added.
		LoadHelper.selectedGameName = "Fisa1Game1";
		LoadHelper._leftImage = "Fisa1Game1_left";
		LoadHelper._rightImage = "Fisa1Game1_right";
		var intro = Build.Add<Intro>("Intro");
		intro._continueButton = Build.Obj("Continue");
		intro._leftImageRenderer = Build.Add<SpriteRenderer>("Left");
		intro._rightImageRenderer = Build.Add<SpriteRenderer>("Right");
		Host.Run(0.02f);
		return intro;
	}

	[Fact]
	public void IntroShowsTheImagesAndLoadsTheGameWhenTheTaskEnds() {
		Intro intro = StartIntro();
		// The renderers get sprites named after the two stored image names.
		Assert.Equal("Fisa1Game1_left", intro._leftImageRenderer.sprite.name);
		Assert.Equal("Fisa1Game1_right", intro._rightImageRenderer.sprite.name);
		// At about 0.92 s the Intro must still be showing, and by about 1.12 s the game scene must
		// be open.
		Host.Run(0.9f);
		Assert.Equal("Intro", Build.Scene);
		Host.Run(0.2f);
		Assert.Equal("Fisa1Game1", Build.Scene);
	}

	[Fact]
	public void IntroContinuesAtOnceOnItsButton() {
		Host.Click(StartIntro()._continueButton);
		Assert.Equal("Fisa1Game1", Build.Scene);
	}

	static IntroForTesting StartOverlay() {
		Build.World("Fisa1Game1");
		var overlay = Build.Add<IntroForTesting>("Overlay");
		overlay.spriteRenderer = overlay.gameObject.AddComponent<SpriteRenderer>();
		overlay.skipButton = Build.Obj("Skip", overlay.transform);
		overlay.skipButtonSpriteRenderer = overlay.skipButton.AddComponent<SpriteRenderer>();
		Host.Run(0.1f);
		return overlay;
	}

	[Fact]
	public void TheTestingOverlayPlaysTheTaskThenGoesAwayOrAtOnceOnSkip() {
		// The overlay puts a FiseScoreGetter into the static iGeter, so the old getter is saved
		// here and put back in finally.
		IStarsScoreGeter before = StarsScoreHelper.iGeter;
		try {
			IntroForTesting overlay = StartOverlay();
			Assert.IsType<FiseScoreGetter>(StarsScoreHelper.iGeter);
			// The overlay must still exist at about 0.9 s and be destroyed by about 1.1 s.
			Host.Run(0.8f);
			Assert.True(overlay != null);
			Host.Run(0.2f);
			Assert.True(overlay == null);

			overlay = StartOverlay();
			// The skip button must destroy the overlay at once.
			Host.Click(overlay.skipButton);
			Assert.True(overlay == null);
		} finally { StarsScoreHelper.iGeter = before; }
	}

	static Outro StartOutro(int percentage) {
		Build.World("Outro");
		// The Outro reads the previous scene and the score when it starts, so both are set first.
		Navigator.getInstance().previouseScene = "Fisa1Game1";
		StarsScoreHelper.originalScore = percentage;
		var outro = Build.Add<Outro>("Outro");
		outro.starSequence = new[] { Build.Seq("S1", null, "Empty", "Full"), Build.Seq("S2", null, "Empty", "Full"), Build.Seq("S3", null, "Empty", "Full") };
		outro.starsFX = Build.FX();
		outro.starFXClip = Build.Clip();
		outro.reloadButton = Build.Obj("Reload");
		outro.nextButton = Build.Obj("Next");
		// The 3.2 s run lets the star sequence finish before the stars are checked.
		Host.Run(3.2f);
		return outro;
	}

	[Fact]
	public void TheOutroShowsTheStarsOfTheScoreThenReloadsTheGameOrOpensTheMagazine() {
		Outro outro = StartOutro(80);
		// A score of 80 must fill two of the three stars, and reload must go back to the previous
		// game scene.
		Assert.Equal(new[] { 1u, 1u, 0u }, System.Array.ConvertAll(outro.starSequence, s => s.CurrentChildIndex));
		Host.Click(outro.reloadButton);
		Assert.Equal("Fisa1Game1", Build.Scene);

		outro = StartOutro(100);
		// A score of 100 must fill all three stars, and next must open VirtualRevista.
		Assert.Equal(new[] { 1u, 1u, 1u }, System.Array.ConvertAll(outro.starSequence, s => s.CurrentChildIndex));
		Host.Click(outro.nextButton);
		Assert.Equal("VirtualRevista", Build.Scene);
	}

	[Fact]
	public void TheMenuOpensTheMagazineLoadsATestSceneAndQuits() {
		Build.World("Menu");
		LoadHelper.selectedGameName = "Fisa1Game2";
		var entries = new[] { Build.Add<TextMesh>("Fisa1Game1"), Build.Add<TextMesh>("Fisa1Game2") };
		foreach (TextMesh entry in entries) {
			entry.text = entry.name;
			Build.Add<SpriteRenderer>("Mark", entry.transform);
			entry.gameObject.AddComponent<LoadTestingScene>();
		}
		var exit = Build.Add<ExitGame>("Exit");
		Host.Run(0.02f);
		// Only the entry named after the selected game, Fisa1Game2, gets a red mark; the other
		// stays white.
		Assert.Equal(new[] { Color.white, Color.red }, System.Array.ConvertAll(entries, e => e.transform.GetChild(0).GetComponent<SpriteRenderer>().color));

		Host.Click(exit.gameObject);
		Assert.True(Host.HasQuit);
		Host.Click(entries[0].gameObject);
		// Clicking an entry loads its scene and also makes it the selected game.
		Assert.Equal(new[] { "Fisa1Game1", "Fisa1Game1" }, new[] { Build.Scene, LoadHelper.selectedGameName });

		Build.World("Menu");
		// A fresh Menu world checks the book separately, through FiseInterface._book.
		var book = Build.Obj("Book");
		Build.Add<FiseInterface>("Interface")._book = book;
		Host.Run(0.02f);
		Host.Click(book);
		Assert.Equal("VirtualRevista", Build.Scene);
	}

	[Fact]
	public void TheVerifyButtonFadesUnderThePointer() {
		Build.World();
		var button = Build.Add<SpriteRenderer>("Verify");
		button.gameObject.AddComponent<VerifyButtonMouseOverEffect>();
		Host.Run(0.02f);
		Host.Hover(button.gameObject, true);
		// Hovering drops the button's alpha to 0.9, and leaving restores 1.
		Assert.Equal(0.9f, button.color.a);
		Host.Hover(button.gameObject, false);
		Assert.Equal(1f, button.color.a);
	}
}
