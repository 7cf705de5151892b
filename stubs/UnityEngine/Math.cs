// A plain stand-in for the game engine's math (left-handed, y up, +z forward), with System.Numerics
// doing the work underneath. Not the engine itself: see the README.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => ((N.Vector3)this).Length();
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public void Normalize () { this = normalized; }

		public static float Dot (Vector3 a, Vector3 b) => N.Vector3.Dot(a, b);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0f, 1f));

		/// <summary>Turns current toward target by at most maxRadiansDelta, and its length by at most maxMagnitudeDelta.</summary>
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float from = current.magnitude, to = target.magnitude;
			if (from == 0f || to == 0f)
				return current;
			N.Vector3 axis = N.Vector3.Cross(current, target);
			if (axis.Length() < 1e-6f)
				axis = up;
			float angle = MathF.Acos(Math.Clamp(Dot(current / from, target / to), -1f, 1f));
			N.Vector3 dir = N.Vector3.Transform(current / from, N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), Math.Min(angle, maxRadiansDelta)));
			return (Vector3)dir * (from + Math.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta));
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public static Vector3 operator / (Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v == this;
		public override int GetHashCode () => HashCode.Combine(x, y, z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";

		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>The rotation that turns +z onto forward and +y toward up.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			// A zero forward makes these NaN here, unlike Unity, which logs a message and returns
			// the identity.
			N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(up, z)), y = N.Vector3.Cross(z, x);
			return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
		}
		public static Quaternion LookRotation (Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = 2f * MathF.Acos(Math.Min(Math.Abs(N.Quaternion.Dot(from, to)), 1f)) * 180f / MathF.PI;
			return angle == 0f ? to : N.Quaternion.Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
		}
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, Math.Clamp(t, 0f, 1f));

		public static Quaternion operator * (Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
		public static Quaternion Inverse (Quaternion q) => N.Quaternion.Inverse(q);

		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
	}

	/// <summary>Kept in System.Numerics' row-vector order; printed in the engine's column-vector order.</summary>
	public struct Matrix4x4
	{
		internal N.Matrix4x4 m;
		Matrix4x4 (N.Matrix4x4 m) { this.m = m; }

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) =>
			new Matrix4x4(N.Matrix4x4.CreateScale(s) * N.Matrix4x4.CreateFromQuaternion(q) * N.Matrix4x4.CreateTranslation(pos));
		public Matrix4x4 inverse => new Matrix4x4(N.Matrix4x4.Invert(m, out N.Matrix4x4 inv) ? inv : default);
		/// <summary>
		/// There is no division by the w that the matrix gives, unlike Unity's MultiplyPoint, so
		/// this equals MultiplyPoint3x4 even for a projective matrix.
		/// </summary>
		public Vector3 MultiplyPoint (Vector3 v) => N.Vector3.Transform(v, m);
		public Vector3 MultiplyPoint3x4 (Vector3 v) => N.Vector3.Transform(v, m);
		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) => new Matrix4x4(b.m * a.m);
		public override string ToString ()
		{
			N.Matrix4x4 t = m;
			return "[" + string.Join("; ", Enumerable.Range(0, 4).Select(r => string.Join(" ", Enumerable.Range(0, 4).Select(c => t[c, r].ToString("F2"))))) + "]";
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static int Min (int a, int b) => Math.Min(a, b);
		public static float Sign (float f) => f >= 0f ? 1f : -1f;
		public static float Sin (float f) => MathF.Sin(f);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString () => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}
}
