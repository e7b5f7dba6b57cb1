// Stand-in for the Unity engine's value types (namespace UnityEngine): vectors, rotation, colour,
// rectangles, bounds and the Mathf and Random helpers, with the operators the game uses.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static Vector2 operator *(Vector2 v, float d)
		{
			return new Vector2(v.x * d, v.y * d);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Rotations here are about z only (a 2D game); x and y are kept as given.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			double half = euler.z * Math.PI / 360.0;
			return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				float deg = (float)(2 * Math.Atan2(z, w) * 180 / Math.PI);
				return new Vector3(0, 0, (deg % 360 + 360) % 360);
			}
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1)
		{
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color operator +(Color x, Color y)
		{
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator -(Color x, Color y)
		{
			return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}

		public static Color operator *(Color c, float d)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}

		public static Color operator /(Color c, float d)
		{
			return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
		}

		// Equal when the difference is tiny, as the engine compares colours.
		public static bool operator ==(Color x, Color y)
		{
			Color d = x - y;
			return d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a < 9.99999944E-11f;
		}

		public static bool operator !=(Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return other is Color c && this == c;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2
				&& Math.Abs(point.z - center.z) <= size.z / 2;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static float Clamp01(float f)
		{
			return f < 0 ? 0 : f > 1 ? 1 : f;
		}
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		/// <summary>The top is excluded for ints.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// The result stays below max because NextDouble is below 1, while Unity's float Range
			// can return max itself.
			return min + (float)_random.NextDouble() * (max - min);
		}

		public static void InitState(int seed)
		{
			// A seed yields System.Random's sequence, not the numbers Unity's own generator gives
			// for that seed.
			_random = new System.Random(seed);
		}
	}
}
