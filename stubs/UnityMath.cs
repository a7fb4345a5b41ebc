// Stand-in for the Unity engine's value types (Vector3, Quaternion, Rect, Ray, Color, Random): not
// the engine, only the members that the game's scripts call.
using System;

namespace UnityEngine {
	/// <summary>
	/// Any index other than 0 or 1 gives z here, unlike Unity, which throws for indexes outside 0
	/// to 2.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
		/// <summary>
		/// Trailing zeros are dropped here, so (93, 0, -20), unlike Unity, which prints a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString () { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }
		public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }
		static Quaternion Axis (float ax, float ay, float az, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
		}
		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Degrees (float radians) { return (radians * 180 / MathF.PI % 360 + 360) % 360; }
		public static Quaternion LookRotation (Vector3 f) {
			return Euler(-MathF.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Three separately drawn whole-degree Euler angles, so unlike Unity the rotation is not
		/// uniformly distributed.
		/// </summary>
		public static Quaternion rotation { get { return Quaternion.Euler(random.Next(360), random.Next(360), random.Next(360)); } }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
		/// <summary>
		/// Prints [x,y,width,height], unlike Unity's labelled (x:, y:, width:, height:) form.
		/// </summary>
		public override string ToString () { return "[" + x + "," + y + "," + width + "," + height + "]"; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
}
