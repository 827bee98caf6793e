/*
 * Checks BRIVETOMath's static geometry helpers against small hand-worked cases: reflection, a
 * quarter turn, line intersection, segment crossing and point-in-quadrilateral tests. Near
 * compares vectors component by component within 0.0001, so float rounding in the helpers does not
 * fail a case.
 */
using UnityEngine;
using Xunit;

// BRIVETOMath's geometry.
public class GeometryTests
{
	static Vector2 V (float x, float y)
	{
		return new Vector2 (x, y);
	}

	static void Near (Vector2 expected, Vector2 actual)
	{
		Assert.Equal (expected.x, actual.x, 0.0001);
		Assert.Equal (expected.y, actual.y, 0.0001);
	}

	[Fact]
	public void ReflectTurnAndCross ()
	{
		// Reflecting (1,-1) off the segment from (0,0) to (1,0) is expected to give (1,1); with
		// the extra argument 0 the same call gives (1,0).
		Near (V (1, 1), BRIVETOMath.Reflect (V (0, 0), V (1, 0), V (1, -1)));
		Near (V (1, 0), BRIVETOMath.Reflect (V (0, 0), V (1, 0), V (1, -1), 0));
		// (1,2) becoming (2,-1) maps (x,y) to (y,-x), a clockwise quarter turn.
		Near (V (2, -1), BRIVETOMath.Flip90 (V (1, 2)));
		Near (V (1, 1), BRIVETOMath.FindIntersection (V (0, 0), V (2, 2), V (0, 2), V (2, 0)));
		Assert.True (BRIVETOMath.SegmentsIntersect (V (0, 0), V (2, 2), V (0, 2), V (2, 0)));
		Assert.True (BRIVETOMath.BoxContains (V (0, 0), V (1, 0), V (1, 1), V (0, 1), V (0.5f, 0.5f)));
	}

	[Fact]
	public void ParallelLinesGiveZero ()
	{
		// The lines y=1 and y=2 never meet, and the expected result is the zero vector rather than
		// an exception.
		Near (Vector2.zero, BRIVETOMath.FindIntersection (V (0, 1), V (1, 1), V (0, 2), V (1, 2)));
	}

	[Fact]
	public void SegmentsCrossOnlyWhereBothStraddle ()
	{
		// The cases, in order: the first segment stops at x=1, short of the vertical at x=2, so no
		// crossing; touching at the endpoint (1,0) counts as crossing; collinear but separate
		// pieces of the x axis do not cross.
		Assert.False (BRIVETOMath.SegmentsIntersect (V (0, 0), V (1, 0), V (2, -1), V (2, 1)));
		Assert.True (BRIVETOMath.SegmentsIntersect (V (0, 0), V (2, 0), V (1, 0), V (1, 1)));
		Assert.False (BRIVETOMath.SegmentsIntersect (V (0, 0), V (1, 0), V (2, 0), V (3, 0)));
	}

	[Fact]
	public void BoxContainsForEitherWinding ()
	{
		// Each point lies just past a different side of the unit square, so both the
		// counter-clockwise and the clockwise corner orders must reject all four while still
		// containing the centre.
		Vector2[] outside = { V (1.5f, 0.5f), V (0.5f, -0.5f), V (-0.5f, 0.5f), V (0.5f, 1.5f) };
		Assert.True (BRIVETOMath.BoxContains (V (0, 0), V (0, 1), V (1, 1), V (1, 0), V (0.5f, 0.5f)));
		foreach (var point in outside) {
			Assert.False (BRIVETOMath.BoxContains (V (0, 0), V (1, 0), V (1, 1), V (0, 1), point));
			Assert.False (BRIVETOMath.BoxContains (V (0, 0), V (0, 1), V (1, 1), V (1, 0), point));
		}
	}
}
