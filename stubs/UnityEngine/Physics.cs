// A plain stand-in for the game engine's physics: rays against box colliders, and a character
// controller that stands on them. Not the engine itself: see the README.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>Takes the world into the space where this collider is the cube from -0.5 to 0.5.</summary>
		internal virtual Matrix4x4 worldToBox => transform.worldToLocalMatrix;
	}

	/// <summary>The unit cube under its transform's matrix, so scale and rotation shape it.</summary>
	public class BoxCollider : Collider { }

	/// <summary>Moves as a point: its transform's position is its centre, 1 unit above its feet. Rays
	/// meet it as an upright box 1 wide and 2 high around that centre.</summary>
	public class CharacterController : Collider
	{
		const float Skin = 0.05f;
		public bool isGrounded;
		internal override Matrix4x4 worldToBox => Matrix4x4.TRS(transform.position, Quaternion.identity, new Vector3(1, 2, 1)).inverse;

		/// <summary>Moves the transform; a motion down onto the top of a box stops there and grounds it.</summary>
		public void Move (Vector3 motion)
		{
			// The ray starts a little above the feet, so feet that rest on a top exactly still find it.
			Vector3 feet = transform.position + new Vector3(motion.x, Skin - 1f, motion.z);
			isGrounded = Physics.Raycast(new Ray(feet, -Vector3.up), out RaycastHit hit, Skin - motion.y) && motion.y < 0f;
			transform.position = isGrounded ? hit.point + Vector3.up : transform.position + motion;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) =>
			Raycast(new Ray(origin, direction), out _, maxDistance);

		/// <summary>The nearest enabled collider of an active object that the ray enters within
		/// maxDistance. A ray that starts inside a collider doesn't hit it; a zero direction hits nothing.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			if (ray.direction == Vector3.zero)
				return false;
			foreach (Collider box in Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(b => b.enabled))
			{
				// In the box's space it is the cube from -0.5 to 0.5, and distances along the ray stay the same.
				N.Matrix4x4 w = box.worldToBox.m;
				N.Vector3 o = N.Vector3.Transform(ray.origin, w), d = N.Vector3.TransformNormal(ray.direction, w);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int face = 0;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0f)
					{
						if (Math.Abs(o[i]) > 0.5f)
							exit = float.NegativeInfinity;
						continue;
					}
					float a = (-0.5f - o[i]) / d[i], b = (0.5f - o[i]) / d[i];
					if (Math.Min(a, b) > enter)
					{
						enter = Math.Min(a, b);
						face = i;
					}
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter < 0f || enter > exit || enter > maxDistance || enter >= hit.distance)
					continue;
				N.Vector3 normal = default;
				normal[face] = -Math.Sign(d[face]);
				hit = new RaycastHit { collider = box, distance = enter, point = ray.origin + ray.direction * enter, normal = N.Vector3.Normalize(N.Vector3.TransformNormal(normal, N.Matrix4x4.Transpose(w))) };
			}
			return hit.distance <= maxDistance;
		}
	}
}
