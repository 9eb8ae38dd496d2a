/*
 * Tests the shared EduUtils parts one by one: index drawing, question scoring and the end in the
 * Outro, the star score getters, scene loading, mouse event order, particle cleanup and sound
 * completion. Each test starts a fresh world, but static state such as StarsScoreHelper outlives
 * it.
 */
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class EduUtilsTests {
	class Quiz : StarsMainGameScript<int> {
		public void Ask() { RegisterQuestion(); }
		public void Answer(int answer, bool good) { RegisterAnswer(answer, good); }
		public bool Unique(int answer) { return IsUniqueBadAnswer(answer); }
		public void Die() { die(); }
	}

	[Fact]
	public void RandomizerDrawsEachIndexOnceAndRefillsOnlyWhenAsked() {
		Build.World();
		var r = new Randomizer(new int[5]);
		var drawn = new List<int>();
		// Five draws without refill take each index once, so the sorted list is 0 to 4.
		for (int i = 0; i < 5; i++) drawn.Add(r.getRandom(false));
		drawn.Sort();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, drawn);
		Assert.False(r.randomRule.hasNumbersLeft());
		Assert.Equal(-1, r.getRandom(false));
		// With the pool empty, refill off gives -1, while the default overload refills and draws
		// again.
		Assert.InRange(r.getRandom(), 0, 4);
		Assert.True(r.randomRule.hasNumbersLeft());
		// Two items, no repeat after refill: no index is ever drawn twice in a row.
		var pair = new Randomizer(new int[2], true);
		int last = pair.getRandom();
		// With two indexes, drawing a and then b empties the pool, and the refill drops b from the
		// choices, so the next draw is a and the draws alternate.
		for (int i = 0; i < 20; i++) {
			int next = pair.getRandom();
			Assert.NotEqual(last, next);
			last = next;
		}
	}

	[Fact]
	public void StarsGameCountsFirstAnswersAndEndsOnceInTheOutro() {
		Build.World();
		var quiz = Build.Add<Quiz>("Game");
		quiz.Ask();
		quiz.Answer(1, false);
		Assert.False(quiz.Unique(1));
		Assert.True(quiz.Unique(2));
		quiz.Answer(0, true);
		quiz.Ask();
		// Each question keeps its own wrong answers, so 1 is unique again.
		Assert.True(quiz.Unique(1));
		quiz.Answer(0, true);
		quiz.Answer(1, false);
		quiz.Ask();
		quiz.Answer(0, true);
		quiz.Ask();
		// Question 1 was first answered wrong, questions 2 and 3 right, and question 4 is
		// unanswered and left out: 2 * 100 / 3 = 66.
		quiz.Die();
		Assert.True(quiz.gameIsDead);
		Assert.Equal(66, StarsScoreHelper.originalScore);
		quiz.Answer(0, true);
		quiz.Die();
		Assert.Equal(66, StarsScoreHelper.originalScore);
		Host.Run(0.02f);
		Assert.Equal("Outro", Build.Scene);
	}

	[Fact]
	public void ScoreGettersTurnPercentagesIntoStars() {
		Build.World();
		IStarsScoreGeter saved = StarsScoreHelper.iGeter;
		try {
			StarsScoreHelper.iGeter = new DefaultStarsScoreGeter();
			// Each pair of neighbours straddles one threshold: 50, 75 and 100 for the default
			// getter, and 17, 50 and 83 for FiseScoreGetter.
			Assert.Equal(new[] { 0, 0, 50, 50, 75, 75, 100 }, Stars(0, 49, 50, 74, 75, 99, 100));
			StarsScoreHelper.iGeter = new FiseScoreGetter();
			Assert.Equal(new[] { 0, 0, 50, 50, 75, 75, 100 }, Stars(0, 16, 17, 49, 50, 82, 83));
		} finally {
			// The getter is static, so it is put back for the other tests.
			StarsScoreHelper.iGeter = saved;
		}
	}

	static int[] Stars(params int[] scores) {
		return System.Array.ConvertAll(scores, s => { StarsScoreHelper.originalScore = s; return StarsScoreHelper.GetScore(); });
	}

	[Fact]
	public void NavigatorLoadsOneSceneAtATimeAndRemembersTheOneItLeft() {
		Build.World("Intro");
		Navigator nav = Navigator.getInstance();
		nav.LoadLevel("Game");
		// This call is ignored because isLoading stays true until sceneLoaded fires, so only Game
		// is loaded.
		nav.LoadLevel("Outro");
		Assert.True(nav.isLoading);
		Host.Run(0.02f);
		Assert.Equal("Game", Build.Scene);
		Assert.Equal("Intro", nav.previouseScene);
		Assert.False(nav.isLoading);
		Assert.Same(nav, Navigator.getInstance());
		nav.LoadLevel("Outro");
		Host.Run(0.02f);
		Assert.Equal("Outro", Build.Scene);
		Assert.Equal("Game", nav.previouseScene);
	}

	[Fact]
	public void MouseEventsReachTheirHandlersInOrderWithTheirTargets() {
		Build.World();
		var mouse = Build.Add<MouseEventSystem>("Button");
		ObjectSequence seq = Build.Seq("Seq", null, "A", "B");
		var seqMouse = seq.gameObject.AddComponent<SequenceMouseEvent>();
		var seen = new List<MouseEventType>();
		var seqSeen = new List<MouseEventType>();
		mouse.MouseEvent += (target, type) => { Assert.Same(mouse.gameObject, target); seen.Add(type); };
		seqMouse.MouseEvent += (target, type) => { Assert.Same(seq, target); seqSeen.Add(type); };
		Host.Run(0.02f);
		// The test expects a click to raise down, up and click in that order, and the two hovers
		// to raise ENTER, OVER and EXIT.
		Host.Click(mouse.gameObject);
		Host.Hover(mouse.gameObject, true);
		Host.Hover(mouse.gameObject, false);
		Host.Click(seq.gameObject);
		var click = new[] { MouseEventType.MOUSE_DOWN, MouseEventType.MouseUp, MouseEventType.CLICK };
		Assert.Equal(new[] { click[0], click[1], click[2], MouseEventType.ENTER, MouseEventType.OVER, MouseEventType.EXIT }, seen);
		Assert.Equal(click, seqSeen);
	}

	[Fact]
	public void ParticleCleanerSaysItIsDoneOnceAfterItsDurationAndGoes() {
		Build.World();
		ParticleSystemCleaner fx = Object.Instantiate(Build.FX(0.3f), new Vector3(), Quaternion.identity);
		int done = 0;
		fx.ParticleSystemDone += target => { Assert.Same(fx, target); done++; };
		Host.Run(0.2f);
		Assert.Equal(0, done);
		// Unity's overloaded == makes a destroyed object compare equal to null, which the later
		// assert relies on.
		Assert.True(fx != null);
		// After 0.6 seconds in all, past the 0.3-second duration, done is raised once and the
		// object is destroyed.
		Host.Run(0.4f);
		Assert.Equal(1, done);
		Assert.True(fx == null);
	}

	[Fact]
	public void SoundCompletesAfterItsLengthButNotAfterStopAll() {
		Build.World();
		SoundManager sounds = SoundManager.getInstance();
		Assert.Null(sounds.addSound(null));
		SoundClip clip = sounds.addSound(Build.Clip(0.3f));
		int completed = 0;
		clip.SoundComplete += s => completed++;
		clip.Play();
		Host.Run(0.2f);
		Assert.Equal(0, completed);
		Host.Run(0.2f);
		Assert.Equal(1, completed);
		clip.Play();
		Host.Run(0.1f);
		// Stopping all sounds midway keeps the second play from raising SoundComplete.
		sounds.StopAll();
		Host.Run(0.5f);
		Assert.Equal(1, completed);
	}
}
