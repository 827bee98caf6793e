/*
 * Steps the Tween singleton one frame at a time. Frame clears the scene, advances the engine clock
 * by the given seconds and then runs Tween.Instance.Update on that frame time. The tests cover
 * float, int, Vector2 and Color32 tweens, the easing curves at their ends, refused starts,
 * stopping, and the cap on a long frame.
 */
using UnityEngine;
using Xunit;

// Tween, stepped by the engine's frame time on an empty scene.
public class TweenTests
{
	static void Frame (float seconds)
	{
		Engine.Clear ();
		Engine.Step (seconds, Vector2.zero, false);
		Tween.Instance.Update ();
	}

	[Fact]
	public void TweensRunToTheirEndsAndReport ()
	{
		float f = -1;
		int i = -1;
		Vector2 v = Vector2.zero;
		Color32 c = new Color32 ();
		byte done = 0;
		var end = new Color32 (200, 100, 50, 250);
		// All four tweens run linearly for 1 s, and the float tween passes 7, which its completion
		// callback receives.
		Tween.Instance.StartFTween (0, 10, x => f = x, 1, Tween.TWEEN_LINEAR, r => done = r, 7);
		Tween.Instance.StartITween (0, 10, x => i = x, 1, Tween.TWEEN_LINEAR, r => { }, 0);
		Tween.Instance.StartV2Tween (Vector2.zero, new Vector2 (10, 20), x => v = x, 1, Tween.TWEEN_LINEAR, r => { }, 0);
		Tween.Instance.StartCTween (new Color32 (0, 0, 0, 0), end, x => c = x, 1, Tween.TWEEN_LINEAR, r => { }, 0);

		// Two 0.05 s frames are a tenth of the run, giving float 1, int 1, vector (1,2) and red
		// about 20 of 200. The completion value is still 0.
		Frame (0.05f);
		Frame (0.05f);
		Assert.Equal (1f, f, 0.001);
		Assert.Equal (1, i);
		Assert.Equal (1f, v.x, 0.001);
		Assert.Equal (2f, v.y, 0.001);
		Assert.InRange (c.r, 19, 20);
		Assert.Equal (0, done);

		// Twenty more frames overshoot the second, yet every value lands exactly on its end.
		for (int n = 0; n < 20; ++n)
			Frame (0.05f);
		Assert.Equal (7, done);
		Assert.Equal (10f, f);
		Assert.Equal (10, i);
		Assert.Equal (new Vector2 (10, 20), v);
		Assert.Equal (end, c);
	}

	[Fact]
	public void EachEasingAtItsEnds ()
	{
		foreach (byte type in new[] { Tween.TWEEN_LINEAR, Tween.TWEEN_SQUARE, Tween.TWEEN_SIGMOID }) {
			Assert.Equal (0f, Tween.tween (0, type), 0.0001);
			Assert.Equal (1f, Tween.tween (1, type), 0.0001);
		}
		// These two curves rise to 1 at the midpoint and fall back to 0, so tweens using them go
		// out and come back.
		foreach (byte type in new[] { Tween.TWEEN_PARABOLA, Tween.TWEEN_GAUSSIAN }) {
			Assert.Equal (0f, Tween.tween (0, type), 0.0001);
			Assert.Equal (1f, Tween.tween (0.5f, type), 0.01);
			Assert.Equal (0f, Tween.tween (1, type), 0.0001);
		}
		// Square gives 0.5² = 0.25, and sigmoid passes through 0.5 at the midpoint.
		Assert.Equal (0.25f, Tween.tween (0.5f, Tween.TWEEN_SQUARE), 0.0001);
		Assert.Equal (0.5f, Tween.tween (0.5f, Tween.TWEEN_SIGMOID), 0.0001);
	}

	[Fact]
	public void AFloatTweenOfNoTimeOrNoChangeIsRefused ()
	{
		// Zero duration, or equal start and end, returns null instead of a tween.
		Assert.Null (Tween.Instance.StartFTween (0, 1, x => { }, 0, Tween.TWEEN_LINEAR, r => { }, 0));
		Assert.Null (Tween.Instance.StartFTween (1, 1, x => { }, 1, Tween.TWEEN_LINEAR, r => { }, 0));
	}

	[Fact]
	public void AStoppedTweenHoldsAndALongFrameIsCapped ()
	{
		float stopped = 0, running = 0;
		var tween = Tween.Instance.StartFTween (0, 1, x => stopped = x, 1, Tween.TWEEN_LINEAR, r => { }, 0);
		Tween.Instance.StartFTween (0, 1, x => running = x, 1, Tween.TWEEN_LINEAR, r => { }, 0);
		Frame (0.05f);
		Assert.True (Tween.Instance.StopFTween (tween));
		// The 1 s frame moves the running tween on by only 1/15 s, so one update's step is capped.
		// The stopped tween holds 0.05.
		Frame (1f);
		Assert.Equal (0.05f, stopped, 0.0001);
		Assert.Equal (0.05f + 1f / 15, running, 0.0001);
	}
}
