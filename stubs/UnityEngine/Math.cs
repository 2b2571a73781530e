// Stand-in for the Unity engine: vectors, Euler-only rotations, boxes and rectangles.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static float SqrMagnitude(Vector3 v) { return v.sqrMagnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		/// <summary>Turns the direction by at most maxRadiansDelta and changes the length by at most
		/// maxMagnitudeDelta; from or to a zero vector it moves in a straight line.</summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float from = current.magnitude, to = target.magnitude;
			if (from < 1e-5f || to < 1e-5f)
			{
				Vector3 d = target - current;
				return d.magnitude <= maxMagnitudeDelta ? target : current + d / d.magnitude * maxMagnitudeDelta;
			}
			Vector3 a = current / from, b = target / to;
			float dot = Mathf.Clamp(a.x * b.x + a.y * b.y + a.z * b.z, -1, 1);
			float angle = (float)Math.Acos(dot);
			Vector3 dir = b;
			if (angle > maxRadiansDelta)
			{
				float t = maxRadiansDelta / angle, s = (float)Math.Sin(angle);
				dir = a * ((float)Math.Sin((1 - t) * angle) / s) + b * ((float)Math.Sin(t * angle) / s);
			}
			float length = Math.Abs(to - from) <= maxMagnitudeDelta ? to : from + Math.Sign(to - from) * maxMagnitudeDelta;
			return dir * length;
		}
	}

	/// <summary>Holds Euler angles as they are set: no quaternion maths.</summary>
	public struct Quaternion
	{
		Vector3 euler;
		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = e }; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void Encapsulate(Bounds b)
		{
			Vector3 lo = new Vector3(Math.Min(min.x, b.min.x), Math.Min(min.y, b.min.y), Math.Min(min.z, b.min.z));
			Vector3 hi = new Vector3(Math.Max(max.x, b.max.x), Math.Max(max.y, b.max.y), Math.Max(max.z, b.max.z));
			center = (lo + hi) * 0.5f;
			size = hi - lo;
		}

		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && b.min.x <= max.x && min.y <= b.max.y && b.min.y <= max.y
				&& min.z <= b.max.z && b.min.z <= max.z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		/// <summary>
		/// This Color holds no channels at all. Unity's black has red, green and blue at 0 and
		/// alpha at 1.
		/// </summary>
		public static Color black { get { return new Color(); } }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float lo, float hi) { return Math.Min(hi, Math.Max(lo, v)); }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public const float Deg2Rad = (float)(Math.PI / 180);
	}
}
