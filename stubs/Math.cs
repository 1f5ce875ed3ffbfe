// Stand-in for the Unity engine's maths and ray casts: Mathf, Vector2, Vector3, Quaternion, Rect, Ray, RaycastHit, Physics.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		/// <summary>
		/// When min exceeds max, a value below min gives max here but min in Unity's Mathf.Clamp.
		/// </summary>
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees, applied about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest sphere collider of an active object that the ray (with a unit direction) meets.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			// Only sphere colliders take part here, unlike Unity's Physics.Raycast, which tests
			// colliders of every shape.
			foreach (SphereCollider s in Host.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<SphereCollider>()).Where(s => s != null))
			{
				Vector3 toCentre = s.transform.position - ray.origin;
				float along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
				float inside = s.radius * s.radius - (toCentre.magnitude * toCentre.magnitude - along * along);
				if (inside < 0)
					continue;
				float t = along - (float)Math.Sqrt(inside);
				// A ray starting inside a sphere hits its far side here, whereas Unity's Raycast
				// does not report a collider that contains the ray's origin.
				if (t < 0)
					t = along + (float)Math.Sqrt(inside);
				if (t >= 0 && t < nearest)
				{
					nearest = t;
					hit.point = ray.origin + ray.direction * t;
					hit.collider = s;
				}
			}
			return hit.collider != null;
		}
	}
}
