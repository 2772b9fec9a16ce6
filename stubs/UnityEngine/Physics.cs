// Stand-in for Unity 4's physics: Rigidbody with gravity, axis-aligned BoxColliders that rest a
// falling body on a solid box and send OnTriggerEnter/OnTriggerExit, and Physics.Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public new Collider collider { get { return this; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Clear() { touching.Clear(); }

		static List<BoxCollider> Boxes()
		{
			var boxes = new List<BoxCollider>();
			foreach (var go in Engine.scene)
				if (go.active) foreach (var c in go.components) if (c is BoxCollider b && b.enabled) boxes.Add(b);
			return boxes;
		}

		static Transform Root(Component c)
		{
			Transform t = c.transform;
			while ((object)t.parent != null) t = t.parent;
			return t;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		internal static void Step(float dt)
		{
			List<BoxCollider> boxes = Boxes();
			foreach (var go in Engine.scene.ToArray())
			{
				Rigidbody body = go.Get<Rigidbody>();
				if (body == null || !go.active) continue;
				// Gravity is applied to every active body on each step. Unity's Rigidbody also
				// honours useGravity and isKinematic, which this stub lacks.
				body.velocity.y -= 9.81f * dt;
				BoxCollider own = go.Get<BoxCollider>();
				float bottom = own == null ? 0 : own.min.y;
				go.transform.position = go.transform.position + body.velocity * dt;
				if (own == null || own.isTrigger || !own.enabled || body.velocity.y > 0) continue;
				foreach (var other in boxes)
				{
					if (other.isTrigger || Root(other) == Root(own)) continue;
					Vector3 min = own.min, max = own.max, top = other.max;
					bool above = min.x < top.x && other.min.x < max.x && min.z < top.z && other.min.z < max.z;
					if (above && bottom >= top.y - 1e-3f && min.y < top.y)
					{
						go.transform.position = go.transform.position + new Vector3(0, top.y - min.y, 0);
						body.velocity.y = 0;
					}
				}
			}
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// A pair counts as touching once either box is a trigger. Unity sends trigger
					// messages only when one of the two objects has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && Root(a) != Root(b) && Overlap(a, b)) now.Add((a, b));
				}
			foreach (var pair in now)
				if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && boxes.Contains(pair.Item1) && boxes.Contains(pair.Item2)) Tell(pair, "OnTriggerExit");
			touching = now;
		}

		static void Tell((BoxCollider, BoxCollider) pair, string message)
		{
			Engine.Send(pair.Item1.gameObject, message, pair.Item2, true, false);
			Engine.Send(pair.Item2.gameObject, message, pair.Item1, true, false);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float nearest = float.MaxValue;
			foreach (var box in Boxes())
			{
				// near starts at 0, so a box that holds the ray origin is hit at distance 0.
				// Unity's Raycast does not report colliders that the ray starts inside.
				float near = 0, far = float.MaxValue;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { box.min.x, box.min.y, box.min.z }, hi = { box.max.x, box.max.y, box.max.z };
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (Math.Abs(d[k]) < 1e-9f) { if (o[k] < lo[k] || o[k] > hi[k]) near = far + 1; continue; }
					float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < nearest) { nearest = near; hitInfo.transform = box.transform; }
			}
			return hitInfo.transform != null;
		}
	}
}
