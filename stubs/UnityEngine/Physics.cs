// Stand-in for the Unity engine: bodies, axis-aligned box colliders, contacts and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		/// <summary>
		/// Unity also defines FreezeRotationX, FreezeRotation and FreezeAll, which this stub lacks.
		/// </summary>
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Adds the torque straight to angularVelocity, whereas Unity scales it by the body's
		/// inertia and the time step.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody)
						return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Ignores center, scale and rotation, which Unity's bounds take into account.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(2, 2, 2) * radius); } }
	}

	public struct JointSpring
	{
		public float spring, damper, targetPosition;
	}

	public class HingeJoint : Component
	{
		public JointSpring spring;

		/// <summary>The body's local x angle, from -180 to 180.</summary>
		public float angle
		{
			get
			{
				float a = transform.localEulerAngles.x % 360;
				return a > 180 ? a - 360 : a <= -180 ? a + 360 : a;
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Host.LiveComponents().OfType<Collider>())
			{
				Bounds b = c.bounds;
				float near = 0, far = float.MaxValue;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = Axis(origin, axis), d = Axis(direction, axis), lo = Axis(b.min, axis), hi = Axis(b.max, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi)
							far = -1;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A box that holds the origin is hit at distance zero here, while Unity's Raycast
				// does not detect such colliders.
				if (near <= far && near < best)
				{
					best = near;
					hit = new RaycastHit { point = origin + direction * near, collider = c };
				}
			}
			return best < float.MaxValue;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static void Reset() { contacts.Clear(); }

		/// <summary>Moves the free bodies by their velocity, then sends the contact messages.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Host.LiveComponents().OfType<Rigidbody>().Where(r => !r.isKinematic))
			{
				Vector3 move = body.velocity * dt;
				RigidbodyConstraints c = body.constraints;
				if ((c & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
				if ((c & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
				if ((c & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
				body.transform.position += move;
				body.transform.eulerAngles += body.angularVelocity * (dt / Mathf.Deg2Rad);
			}

			Collider[] colliders = Host.LiveComponents().OfType<Collider>().ToArray();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !a.bounds.Intersects(b.bounds))
						continue;
					now[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
				}

			foreach (var pair in now)
				Contact(pair.Key, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay" : "Enter");
			foreach (var pair in contacts.Where(p => !now.ContainsKey(p.Key) && p.Key.Item1 && p.Key.Item2).ToList())
				Contact(pair.Key, pair.Value, "Exit");
			contacts = now;
		}

		/// <summary>To the collider's object and, where it is another, its body's.</summary>
		static void Tell(Collider self, string message, object arg)
		{
			Host.SendToObject(self.gameObject, message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject)
				Host.SendToObject(body.gameObject, message, arg);
		}

		static void Contact((Collider, Collider) pair, bool trigger, string phase)
		{
			Collider a = pair.Item1, b = pair.Item2;
			// Unity also sends OnCollisionStay, but this stub sends collisions only on Enter and
			// Exit.
			if (trigger)
			{
				Tell(a, "OnTrigger" + phase, b);
				Tell(b, "OnTrigger" + phase, a);
			}
			else if (phase != "Stay")
			{
				Vector3 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
				Vector3 vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
				Tell(a, "OnCollision" + phase, new Collision { collider = b, relativeVelocity = va - vb });
				Tell(b, "OnCollision" + phase, new Collision { collider = a, relativeVelocity = vb - va });
			}
		}
	}
}
