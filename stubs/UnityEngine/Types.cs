// Stand-in for the Unity engine: the value types and small static helpers that the project calls.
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
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
	}

	// Nothing turns in the stand-in: a rotation is only kept.
	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		// A fixed seed, so that a run repeats.
		static readonly System.Random numbers = new System.Random(1);

		// Bounds in either order.
		public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
