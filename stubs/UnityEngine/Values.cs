// A stand-in for Unity's engine: its value types. Unity's axes: y up, z forward, x right; angles in degrees.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return System.MathF.Sqrt (Dot (this, this)); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		// Exact: a ball that drifts by any amount is still moving.
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		/// <summary>
		/// Unity's own == and != count vectors that differ by about 1e-5 or less as equal, so this
		/// stub can tell apart vectors Unity would call equal.
		/// </summary>
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return (x, y, z).GetHashCode (); }
		public override string ToString () { return string.Format ("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }

		public static Vector3 Normalize (Vector3 value)
		{
			float length = value.magnitude;
			return length > 0 ? value * (1 / length) : value;
		}

		public static float Angle (Vector3 from, Vector3 to)
		{
			// With a zero-length vector this divides by zero and gives NaN, where Unity returns 0.
			float cos = Dot (from, to) / (from.magnitude * to.magnitude);
			return System.MathF.Acos (System.Math.Clamp (cos, -1, 1)) * Quaternion.Rad2Deg;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * System.Math.Clamp (t, 0, 1);
		}

		internal static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	public struct Quaternion
	{
		internal const float Deg2Rad = System.MathF.PI / 180, Rad2Deg = 180 / System.MathF.PI;
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			Vector3 n = Vector3.Normalize (axis);
			float half = angle * Deg2Rad / 2, s = System.MathF.Sin (half);
			return new Quaternion (n.x * s, n.y * s, n.z * s, System.MathF.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion turned = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (turned.x, turned.y, turned.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
