// Stand-in for the Unity engine, which can't be had here: the vector and colour values that the
// game's scripts compute with. Not Unity's code.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public Vector2 normalized {
			get {
				var v = this;
				v.Normalize ();
				return v;
			}
		}

		public void Normalize ()
		{
			float m = magnitude;
			// A vector shorter than about 1e-5 becomes zero in Unity, but this stub scales any
			// nonzero length up to one.
			this = m > 0 ? this / m : zero;
		}

		public static float Dot (Vector2 a, Vector2 b)
		{
			return a.x * b.x + a.y * b.y;
		}

		/// <summary>
		/// t is held between 0 and 1.
		/// </summary>
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		/// <summary>
		/// Components are compared exactly here, unlike Unity, which counts vectors within a tiny
		/// distance of each other as equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override bool Equals (object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				var v = this;
				v.Normalize ();
				return v;
			}
		}

		public void Normalize ()
		{
			float m = magnitude;
			this = m > 0 ? new Vector3 (x / m, y / m, z / m) : zero;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Each channel from a to b; t is held between 0 and 1.
		/// </summary>
		public static Color32 Lerp (Color32 a, Color32 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Color32 ((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}

		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}
}
