// Stands in for the Unity engine, which can't be had here: its value types and Random.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Vector2
	{
		public static readonly Vector2 zero = new Vector2(0f, 0f);

		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	/// <summary>
	/// This Quaternion has no components and no identity, unlike Unity's, which holds x, y, z and
	/// w. So a rotation passed through Instantiate carries no value here.
	/// </summary>
	public struct Quaternion
	{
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

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color operator +(Color a, Color b)
		{
			return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		}

		public static Color operator -(Color a, Color b)
		{
			return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
		}

		public static Color operator *(Color a, Color b)
		{
			return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
		}

		public static Color operator *(Color a, float f)
		{
			return new Color(a.r * f, a.g * f, a.b * f, a.a * f);
		}
	}

	/// <summary>
	/// A GUI rectangle, measured from the top left of the screen.
	/// </summary>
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

		public bool Contains(Vector2 point)
		{
			return point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is left out.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		/// <summary>
		/// max is taken in.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(random.Next(16777217) / 16777216.0);
		}
	}
}
