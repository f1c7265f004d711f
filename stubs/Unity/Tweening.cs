// Stand-ins for DOTween (DG.Tweening) and the iTween script: tweens of a Transform's position and scale, advanced by
// the engine's steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

namespace DG.Tweening {
	public enum Ease { Linear, InQuad, InQuart, OutQuart, OutElastic }
	public enum LoopType { Yoyo }

	public class Tweener {
		internal static List<Tweener> all = new List<Tweener>();
		internal Transform target;
		Func<Vector3> get;
		Action<Vector3> set;
		Vector3 from, to, end;
		float duration, time;
		bool relative, begun;
		int loops = 1;
		Ease ease;
		Action complete;

		internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) {
			this.target = target;
			this.get = get;
			this.set = set;
			this.end = end;
			this.duration = duration;
			all.Add(this);
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetRelative() { relative = true; return this; }
		public Tweener SetDelay(float delay) { time = -delay; return this; }
		/// <summary>
		/// The loop type is ignored and every loop runs as Yoyo. DOTween's other loop types restart
		/// or add up instead.
		/// </summary>
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
		public Tweener OnComplete(Action action) { complete = action; return this; }

		internal static void tick(float dt) {
			foreach (var t in all.ToList()) {
				if (all.Contains(t)) Engine.safe(() => t.advance(dt));
			}
		}

		// The start value is read when the tween begins, after its delay; Yoyo loops go back on every odd loop.
		bool advance(float dt) {
			if (target.gameObject.destroyed) return all.Remove(this);
			time += dt;
			if (time < 0) return true;
			if (!begun) {
				begun = true;
				from = get();
				to = relative ? from + end : end;
			}
			bool over = time >= duration * loops - 1e-4f;
			float p = over ? loops : time / duration;
			int loop = over ? loops - 1 : (int)p;
			float f = over ? 1 : p - loop;
			if (loop % 2 == 1) f = 1 - f;
			set(from + (to - from) * curve(f));
			if (over) {
				all.Remove(this);
				complete?.Invoke();
			}
			return true;
		}

		float curve(float x) {
			switch (ease) {
			case Ease.InQuad: return x * x;
			case Ease.InQuart: return x * x * x * x;
			case Ease.OutQuart: return 1 - (float)Math.Pow(1 - x, 4);
			case Ease.OutElastic: return x == 0 || x == 1 ? x : (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			default: return x;
			}
		}
	}

	public static class ShortcutExtensions {
		static Tweener axis(Transform target, Func<Vector3> get, Action<Vector3> set, int i, float value, float duration) {
			var end = new Vector3();
			end[i] = value;
			return new Tweener(target, get, v => { var c = get(); c[i] = v[i]; set(c); }, end, duration);
		}

		public static Tweener DOMoveX(this Transform t, float x, float duration) { return axis(t, () => t.position, v => t.position = v, 0, x, duration); }
		public static Tweener DOMoveY(this Transform t, float y, float duration) { return axis(t, () => t.position, v => t.position = v, 1, y, duration); }
		public static Tweener DOLocalMoveX(this Transform t, float x, float duration) { return axis(t, () => t.localPosition, v => t.localPosition = v, 0, x, duration); }
		public static Tweener DOLocalMoveY(this Transform t, float y, float duration) { return axis(t, () => t.localPosition, v => t.localPosition = v, 1, y, duration); }
		public static Tweener DOScaleY(this Transform t, float y, float duration) { return axis(t, () => t.localScale, v => t.localScale = v, 1, y, duration); }
		public static Tweener DOScale(this Transform t, Vector3 scale, float duration) { return new Tweener(t, () => t.localScale, v => t.localScale = v, scale, duration); }

		// Drops the target's tweens without completing them.
		public static void DOKill(this Transform t) {
			Tweener.all.RemoveAll(w => w.target == t);
		}
	}
}

public class iTween {
	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { move(target, args, false); }
	public static void MoveBy(GameObject target, Hashtable args) { move(target, args, true); }

	// "x" and "y" over "time" after "delay", linear.
	static void move(GameObject target, Hashtable args, bool by) {
		// Only time, delay, x and y are read. Keys such as easetype and oncomplete are dropped,
		// though iTween honours them.
		float time = Convert.ToSingle(args["time"]), delay = Convert.ToSingle(args["delay"] ?? 0f);
		foreach (var key in new[] { "x", "y" }) {
			if (!args.ContainsKey(key)) continue;
			var value = Convert.ToSingle(args[key]);
			var tween = key == "x" ? target.transform.DOMoveX(value, time) : target.transform.DOMoveY(value, time);
			tween.SetDelay(delay);
			if (by) tween.SetRelative();
		}
	}
}
