// Stand-in for the Unity engine: plain physics with sphere colliders, rigidbodies moved by their
// velocity, trigger and collision messages, rays, and a CharacterController grounded on y = 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Passes straight through other colliders and only clamps to y = 0, whereas Unity's Move
		/// stops and slides against colliders and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct ContactPoint { }

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders()
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
		}

		internal static void Step(float deltaTime)
		{
			// No gravity is added here, whereas a Unity Rigidbody falls under gravity by default.
			foreach (var body in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b).ToArray())
				body.transform.position += body.velocity * deltaTime;

			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					bool entered = !touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (entered) Both(a, b, "OnTriggerEnter", x => x);
						Both(a, b, "OnTriggerStay", x => x);
					}
					else if (entered && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()))
						Both(a, b, "OnCollisionEnter", x => new Collision { contacts = new[] { new ContactPoint() } });
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToArray())
				if (a.isTrigger || b.isTrigger) Both(a, b, "OnTriggerExit", x => x);
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Both(Collider a, Collider b, string message, Func<Collider, object> about)
		{
			if (a.gameObject && a.gameObject.activeInHierarchy) Engine.SendToObject(a.gameObject, message, about(b));
			if (b.gameObject && b.gameObject.activeInHierarchy) Engine.SendToObject(b.gameObject, message, about(a));
		}

		/// <summary>The nearest non-trigger collider that the ray enters within distance, skipping one that holds the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (var c in Colliders().Where(c => !c.isTrigger))
			{
				Vector3 toCentre = c.transform.position - origin;
				if (toCentre.magnitude <= c.radius) continue;
				float along = Vector3.Dot(toCentre, d);
				float miss = toCentre.magnitude * toCentre.magnitude - along * along;
				if (along <= 0 || miss > c.radius * c.radius) continue;
				float enter = along - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (enter <= distance && (hitInfo.collider == null || enter < hitInfo.distance))
					hitInfo = new RaycastHit { distance = enter, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
