// Stand-in for the engine's math types: vectors, quaternions (Euler order Z, X, Y), Mathf and
// Rect, with real math. Not the engine.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		static Quaternion Axis(float deg, float ax, float ay, float az)
		{
			double h = deg * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

		// Angles as the engine reports them, each in 0..360.
		public Vector3 eulerAngles
		{
			get
			{
				double sx = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
				double ax = Math.Asin(sx);
				double ay = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double az = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
		}

		static float Deg(double rad)
		{
			float d = (float)(rad * 180.0 / Math.PI);
			return d < 0f ? d + 360f : d;
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max, and both overloads
		/// here inherit that; the engine's Mathf.Clamp returns a value without throwing.
		/// </summary>
		public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
		public static int Clamp(int v, int min, int max) => Math.Clamp(v, min, max);
		public static int Max(int a, int b) => Math.Max(a, b);

		// The shorter way round the 360° circle from a to b, in -180..180.
		public static float DeltaAngle(float a, float b)
		{
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return delta;
		}

		// Interpolates along the shorter way round the 360° circle.
		public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp(t, 0f, 1f);
	}
}
