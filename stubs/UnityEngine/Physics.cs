// Stand-in for the Unity engine (the host, not rebuilt here): vectors, cameras, colliders and the
// ray cast, with only the members that src/ and the example call.
using Numerics = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - inNormal * (2 * Dot(inDirection, inNormal));
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>A rotation; forward is +z and up is +y, as in the engine.</summary>
	public struct Quaternion {
		Numerics.Quaternion value;

		public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

		public static Quaternion LookRotation(Vector3 forward) {
			var z = Numerics.Vector3.Normalize(new Numerics.Vector3(forward.x, forward.y, forward.z));
			var x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z));
			var y = Numerics.Vector3.Cross(z, x);
			var axes = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion { value = Numerics.Quaternion.CreateFromRotationMatrix(axes) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			var turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public Collider collider;
	}

	public class Camera : Behaviour {
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Engine.scene.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

		/// <summary>The scripts ask for the viewport's centre alone, the ray along the camera's forward.</summary>
		public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3(0, 0, 1));
	}

	/// <summary>Taken as a sphere of this radius around its object's position.</summary>
	public class Collider : Behaviour {
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public static class Physics {
		/// <summary>The nearest enabled collider of an active object that the ray passes, leaving out one that it starts inside.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (var obj in Engine.scene) {
				var collider = obj.collider;
				if (collider == null || !collider.enabled || !obj.activeInHierarchy)
					continue;
				var toCentre = obj.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float squaredDistance = Vector3.Dot(toCentre, toCentre);
				float squaredMiss = squaredDistance - along * along;
				float squaredRadius = collider.radius * collider.radius;
				if (squaredMiss > squaredRadius || squaredDistance < squaredRadius)
					continue;
				float distance = along - MathF.Sqrt(squaredRadius - squaredMiss);
				if (distance < 0 || distance >= nearest)
					continue;
				nearest = distance;
				hitInfo.point = ray.origin + ray.direction * distance;
				hitInfo.normal = (hitInfo.point - obj.transform.position).normalized;
				hitInfo.collider = collider;
			}
			return hitInfo.collider != null;
		}
	}
}
