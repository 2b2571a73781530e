// Stand-in for DOTween (DG.Tweening): DOMove and DORotate on a Transform, SetSpeedBased,
// SetAutoKill and OnComplete. Tweens move in a straight line and advance each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		internal Transform target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 start, end;
		internal float duration, elapsed = -1;
		internal bool speedBased, autoKill = true, complete;
		internal TweenCallback onComplete;

		/// <summary>The duration is read as units per second.</summary>
		public Tweener SetSpeedBased() { speedBased = true; return this; }
		public Tweener SetAutoKill(bool autoKillOnCompletion = true) { autoKill = autoKillOnCompletion; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		internal void Advance(float dt)
		{
			if (elapsed < 0)
			{
				start = get();
				if (speedBased)
					duration = (end - start).magnitude / duration;
				elapsed = 0;
			}
			elapsed += dt;
			// Progress here is linear in time. DOTween's default ease is OutQuad, which starts
			// fast and slows toward the end.
			float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
			set(start + (end - start) * t);
			if (t >= 1)
			{
				complete = true;
				if (onComplete != null)
					onComplete();
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Tweener t)
		{
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			tweens.RemoveAll(t => !t.target || (t.complete && t.autoKill));
			foreach (Tweener t in tweens.Where(t => !t.complete).ToList())
				t.Advance(dt);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(new Tweener { target = target, end = endValue, duration = duration, get = () => target.position, set = v => target.position = v });
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			// Each Euler component is interpolated on its own here. DOTween's default
			// RotateMode.Fast takes the shortest route instead.
			return DOTween.Add(new Tweener { target = target, end = endValue, duration = duration, get = () => target.eulerAngles, set = v => target.eulerAngles = v });
		}
	}
}
