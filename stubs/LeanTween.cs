// A small working replacement of the LeanTween tween library, which no registry here serves: only the
// calls that src/ makes. The host calls LeanTween.update() once a frame, after the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One running tween: moves a value from where it stood when the tween began to its target.
/// </summary>
public class LTDescr {
	internal GameObject gameObject;
	internal Vector3 from, to;
	internal Action<Vector3> apply;
	internal float time, passed;
	internal Func<float, float> ease = t => t;
	internal Action onComplete;

	public LTDescr setEaseOutQuad() {
		ease = t => t * (2 - t);
		return this;
	}

	public LTDescr setEaseOutElastic() {
		ease = t => MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween {
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	/// <summary>
	/// Drops the object's tweens without completing them.
	/// </summary>
	public static void cancel(GameObject gameObject) {
		tweens.RemoveAll(tween => tween.gameObject == gameObject);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		return add(gameObject, t.eulerAngles, new Vector3(0, 0, to), time, v => t.eulerAngles = v);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		return add(gameObject, t.position, new Vector3(0, to, 0), time, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
		Transform t = gameObject.transform;
		return add(gameObject, t.position, to, time, v => t.position = v);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) {
		Transform t = gameObject.transform;
		return add(gameObject, t.localPosition, to, time, v => t.localPosition = v);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
		Transform t = gameObject.transform;
		return add(gameObject, t.localScale, to, time, v => t.localScale = v);
	}

	private static LTDescr add(GameObject gameObject, Vector3 from, Vector3 to, float time, Action<Vector3> apply) {
		LTDescr tween = new LTDescr { gameObject = gameObject, from = from, to = to, time = time, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	/// <summary>
	/// Advances every tween by Time.deltaTime; a finished one lands exactly on its target, then its
	/// onComplete runs once.
	/// </summary>
	public static void update() {
		foreach (LTDescr tween in tweens.ToArray()) {
			tween.passed += Time.deltaTime;
			if (tween.passed >= tween.time) {
				tween.apply(tween.to);
				tweens.Remove(tween);
				tween.onComplete?.Invoke();
			} else {
				float k = tween.ease(tween.passed / tween.time);
				Vector3 a = tween.from, b = tween.to;
				tween.apply(new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k));
			}
		}
	}
}
