// Stand-in for NGUI's tweens: not NGUI, only the two tweens that GameManager uses, written from its calls.
using System;
using UnityEngine;

public abstract class Tweener : MonoBehaviour
{
	public float duration = 1;
	float factor;
	bool playing;
	public void PlayForward()
	{
		factor = 0;
		playing = true;
		Sample(0);
	}
	void Update()
	{
		if (!playing) return;
		factor = Math.Min(1, factor + Time.deltaTime / duration);
		Sample(factor);
		playing = factor < 1;
	}
	protected abstract void Sample(float factor);
}

// Fades the AudioSource on its object.
public class TweenVolume : Tweener
{
	public float from = 1, to = 1;
	protected override void Sample(float factor) { GetComponent<AudioSource>().volume = from + (to - from) * factor; }
}

// Moves its object's local position.
public class TweenPosition : Tweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}
