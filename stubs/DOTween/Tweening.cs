// Stand-in for DOTween (DG.Tweening): a tween moves a transform's value over the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, OutExpo }

	public class Tweener {
		internal Transform target;
		internal Func<float> getter;
		internal Action<float> setter;
		internal float start, end, duration, delay, elapsed;
		internal bool started;
		Ease ease = Ease.Linear;

		// Starts at `from` now, instead of the value the target has when the tween starts.
		public Tweener From(float from) {
			start = from;
			started = true;
			setter(from);
			return this;
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }

		// Advances by one frame; false once the tween has ended or its target is gone.
		internal bool Advance(float deltaTime) {
			if (target == null) return false;
			elapsed += deltaTime;
			if (elapsed < delay) return true;
			if (!started) { start = getter(); started = true; }
			float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
			float k = ease == Ease.OutExpo ? (t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t)) : t;
			setter(start + (end - start) * k);
			return t < 1f;
		}
	}

	// The hidden object that advances the running tweens each frame.
	class TweenRunner : MonoBehaviour {
		static TweenRunner instance;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Tweener tween) {
			if (instance == null) {
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenRunner>();
			}
			instance.tweens.Add(tween);
			return tween;
		}

		void Update() { tweens.RemoveAll(t => !t.Advance(Time.deltaTime)); }
	}

	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return TweenRunner.Add(new Tweener { target = target, end = endValue, duration = duration,
				getter = () => target.localScale.x, setter = v => target.localScale = Vector3.one * v });
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration) {
			return TweenRunner.Add(new Tweener { target = target, end = endValue, duration = duration,
				getter = () => target.position.x,
				setter = v => { Vector3 p = target.position; p.x = v; target.position = p; } });
		}
	}
}
