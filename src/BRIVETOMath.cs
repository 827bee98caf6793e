/*
 * Static 2D vector geometry helpers: reflecting a vector off a line, rotating by 90 degrees,
 * intersecting two lines, testing whether two segments cross, and testing whether a point lies
 * inside a four-cornered shape. Flip90 supplies the edge normals used by Reflect,
 * SegmentsIntersect and BoxContains, and BoxContains reuses SegmentsIntersect to work out the
 * order of its corners.
 */
using System;
using UnityEngine;

public class BRIVETOMath
{
	
	/// <summary>
	/// Full mirror reflection: percent 1 subtracts twice the normal component.
	/// </summary>
	public static Vector2 Reflect (Vector2 begin, Vector2 end, Vector2 V)
	{
		return Reflect (begin, end, V, 1);
	}
	/// <summary>
	/// Removes (1 + percent) times V's component along the line's unit normal, so percent 1 mirrors
	/// V and percent 0 keeps only the part along the line. Example: line (0,0)-(1,0) gives normal
	/// (0,-1); V = (1,-1) has dot 1, so the result is (1,-1) - 2*(0,-1) = (1,1).
	/// </summary>
	public static Vector2 Reflect (Vector2 begin, Vector2 end, Vector2 V, float percent)
	{
		Vector2 lineO = Flip90(end - begin);
		// Normalizing makes the dot product the true normal component, so the line's length does
		// not scale the result.
		lineO.Normalize();
		return -((1+percent)*Vector2.Dot (V , lineO) * lineO - V);
	}
	/// <summary>
	/// Rotates clockwise by 90 degrees: (x, y) becomes (y, -x), e.g. (1,0) becomes (0,-1). Vector2
	/// is a struct passed by value, so the caller's vector is untouched.
	/// </summary>
	public static Vector2 Flip90 (Vector2 v)
	{
		float swap = v.y;
		v.y = -v.x;
		v.x = swap;
		return v;
	}
	/// <summary>
	/// Intersects the infinite lines through the two point pairs, not the segments, by writing each
	/// as a*x + b*y = c and solving with Cramer's rule. Example: (0,0)-(2,2) and (0,2)-(2,0) give
	/// delta -8 and the point (1,1).
	/// </summary>
	public static Vector2 FindIntersection (Vector2 begin1, Vector2 end1, Vector2 begin2, Vector2 end2)
	{
       	float a1 = end1.y - begin1.y;
        float b1 = begin1.x - end1.x;
		float c1 = a1*begin1.x + b1*begin1.y;
		
        float a2 = end2.y - begin2.y;
        float b2 = begin2.x - end2.x;
		float c2 = a2*begin2.x + b2*begin2.y;
		
		float delta = a1*b2 - a2*b1;
		
		if (delta != 0)
		{
			return new Vector2 ((b2*c1 - b1*c2) / delta, (a1*c2 - a2*c1) / delta);
		}
		
		// Parallel or coincident lines (delta zero) return the origin.
		return Vector2.zero;
	}
	/// <summary>
	/// Segments cross when each one's endpoints fall on different sides of the other's line, judged
	/// by the sign of the dot product with that line's normal. Collinear segments give two zero
	/// signs and return false.
	/// </summary>
	public static bool SegmentsIntersect (Vector2 begin1, Vector2 end1, Vector2 begin2, Vector2 end2)
	{
		Vector2 seg1 = Flip90(end1 - begin1);

		if (Math.Sign(Vector2.Dot (seg1, end2 - begin1)) !=
		    Math.Sign(Vector2.Dot (seg1, begin2 - begin1)))
		{
			Vector2 seg2 = Flip90(end2 - begin2);
		
			if (Math.Sign(Vector2.Dot (seg2, end1 - begin2)) !=
			    Math.Sign(Vector2.Dot (seg2, begin1 - begin2)))
				return true;
		}
		return false;
	}
	/// <summary>
	/// Treats v1..v4 as corners and accepts the point only if it lies between edges v1-v2 and
	/// v3-v4, then between edges v2-v3 and v4-v1. The SegmentsIntersect checks detect a crossed
	/// corner order and choose edge directions and reference corners so that lying between shows as
	/// opposite signs.
	/// </summary>
	public static bool BoxContains (Vector2 v1, Vector2 v2, Vector2 v3, Vector2 v4, Vector2 test)
	{
		Vector2 seg1 = Vector2.zero;
		Vector2 refVector = Vector2.zero;
		
		Vector2 seg2 = Flip90 (v4 - v3);
		
		if (SegmentsIntersect (v2, v3, v1, v4))
		{
			seg1 = Flip90 (v2 - v1);
			refVector = v1;
		}
		else
		{
			seg1 = Flip90 (v1 - v2);
			refVector = v2;
		}
		
		if (Math.Sign(Vector2.Dot (seg1, test - refVector)) != 
			Math.Sign(Vector2.Dot (seg2, test - v3)))
		{
			// The second pair of edges is oriented by whether v1-v2 and v3-v4 cross.
			if (SegmentsIntersect (v1, v2, v3, v4))
			{
				Vector2 seg3 = Flip90 (v2 - v3);
				Vector2 seg4 = Flip90 (v4 - v1);
				if (Math.Sign(Vector2.Dot (seg3, test - v3)) != 
					Math.Sign(Vector2.Dot (seg4, test - v1)))
					return true;
			}
			else
			{
				Vector2 seg3 = Flip90 (v3 - v2);
				Vector2 seg4 = Flip90 (v4 - v1);
				if (Math.Sign(Vector2.Dot (seg3, test - v2)) != 
					Math.Sign(Vector2.Dot (seg4, test - v1)))
					return true;
			}
		}
		
		return false;
	}
}
