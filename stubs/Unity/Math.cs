// Stands in for the Unity engine (UnityEngine): vectors, quaternions, colours, Rect, Bounds, Mathf, Random, LayerMask.
using System;

namespace UnityEngine {

[Serializable] public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 up { get { return new Vector2(0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	public static bool operator ==(Vector2 a, Vector2 b) { var d = a - b; return d.x * d.x + d.y * d.y < 9.99999944E-11f; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
}

[Serializable] public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
	public static Vector3 MoveTowards(Vector3 c, Vector3 t, float d) { var v = t - c; float m = v.magnitude; return m <= d || m == 0 ? t : c + v / m * d; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

[Serializable] public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
}

/// <summary>
/// No == or != operator is defined here, unlike Unity, whose == treats two quaternions as equal
/// when their dot product is close to 1. Equals below compares all four components exactly.
/// </summary>
[Serializable] public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		var u = new Vector3(q.x, q.y, q.z); var t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public override bool Equals(object o) { return o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1; }
	static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n == 0 ? q : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized; float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}
	/// <summary>Unity's order: z, then x, then y.</summary>
	public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	/// <summary>
	/// This has only a getter, unlike Unity, where eulerAngles can also be assigned.
	/// </summary>
	public Vector3 eulerAngles {
		get {
			float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
			float ax = (float)Math.Asin(Mathf.Clamp(-m12, -1, 1)), ay, az;
			if (Math.Abs(m12) < 0.99999f) { ay = (float)Math.Atan2(m02, m22); az = (float)Math.Atan2(m10, m11); }
			else { ay = (float)Math.Atan2(-(2 * (x * z - w * y)), 1 - 2 * (y * y + z * z)); az = 0; }
			return new Vector3(Deg(ax), Deg(ay), Deg(az));
		}
	}
	static float Deg(float r) { float d = r * Mathf.Rad2Deg % 360f; return d < 0 ? d + 360f : d; }
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t); float d = Dot(a, b);
		if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
		float wa = 1 - t, wb = t;
		if (d < 0.9995f) { float th = (float)Math.Acos(d), s = (float)Math.Sin(th); wa = (float)Math.Sin((1 - t) * th) / s; wb = (float)Math.Sin(t * th) / s; }
		var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		float n = (float)Math.Sqrt(Dot(q, q)); return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}

[Serializable] public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
	/// <summary>
	/// This compares all four channels exactly, unlike Unity, which converts both colours to
	/// Vector4 and compares them approximately.
	/// </summary>
	public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
	public static bool operator !=(Color x, Color y) { return !(x == y); }
	public override bool Equals(object o) { return o is Color c && this == c; }
	public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
	public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

[Serializable] public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Bounds {
	public Vector3 center, extents;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }
	public bool Intersects(Bounds o) { return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z; }
}

[Serializable] public struct LayerMask {
	[SerializeField] int m_Mask;
	public int value { get { return m_Mask; } set { m_Mask = value; } }
	/// <summary>
	/// Only int to LayerMask converts implicitly here. Unity also converts a LayerMask back to int
	/// implicitly.
	/// </summary>
	public static implicit operator LayerMask(int i) { return new LayerMask { m_Mask = i }; }
}

public struct Mathf {
	public const float PI = (float)Math.PI, Infinity = float.PositiveInfinity, Epsilon = float.Epsilon;
	public const float Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static int Min(int a, int b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	public static int RoundToInt(float f) { return (int)Math.Round(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static float Exp(float p) { return (float)Math.Exp(p); }
	public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f); }
}

public sealed class Random {
	static System.Random rng = new System.Random();
	/// <summary>
	/// NextDouble never yields 1, so value lies in [0, 1) and the float Range below never returns
	/// max. In Unity, both ends are inclusive.
	/// </summary>
	public static float value { get { return (float)rng.NextDouble(); } }
	public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
}
}
