// Stand-in for the Unity engine, not Unity's code: 2D physics as boxes on x and y. It tells scripts
// when a pair starts or stops overlapping and answers raycasts; it moves and pushes nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual void Bounds(out Vector2 min, out Vector2 max)
		{
			min = max = transform.position;
		}

		internal bool Contains(Vector2 point)
		{
			Vector2 min, max;
			Bounds(out min, out max);
			return point.x > min.x && point.x < max.x && point.y > min.y && point.y < max.y;
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector2 min, max, otherMin, otherMax;
			Bounds(out min, out max);
			other.Bounds(out otherMin, out otherMax);
			return min.x < otherMax.x && otherMin.x < max.x && min.y < otherMax.y && otherMin.y < max.y;
		}
	}

	/// <summary>
	/// A box of size around the object's position plus offset, scaled by the object's scale.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 scale = transform.localScale;
			Vector3 center = transform.position;
			center.x += offset.x * scale.x;
			center.y += offset.y * scale.y;
			float halfWidth = Mathf.Abs(size.x * scale.x) / 2, halfHeight = Mathf.Abs(size.y * scale.y) / 2;
			min = new Vector2(center.x - halfWidth, center.y - halfHeight);
			max = new Vector2(center.x + halfWidth, center.y + halfHeight);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider;
		}
	}

	public struct LayerMask
	{
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string> { { 0, "Default" }, { 2, "Ignore Raycast" } };
		public int value;

		public static int NameToLayer(string layerName)
		{
			foreach (KeyValuePair<int, string> layer in names)
				if (layer.Value == layerName)
					return layer.Key;
			return -1;
		}
	}

	public static class Physics2D
	{
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// A pair where at least one has a Rigidbody2D gets OnTriggerEnter2D / OnTriggerExit2D when
		/// either is a trigger, else OnCollisionEnter2D, as it starts or stops overlapping.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> colliders = Engine.Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (!a.rigidbody2D && !b.rigidbody2D) || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
						Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching)
			{
				if (!now.Contains((a, b)) && a && b && (a.isTrigger || b.isTrigger))
				{
					Engine.Send(a.gameObject, "OnTriggerExit2D", b);
					Engine.Send(b.gameObject, "OnTriggerExit2D", a);
				}
			}
			touching = now;
		}

		/// <summary>
		/// The nearest collider on a layer in the mask that the segment crosses; triggers and a
		/// collider that holds the origin are passed over.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (Collider2D collider in Engine.Colliders())
			{
				if (collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0 || collider.Contains(origin))
					continue;
				Vector2 min, max;
				collider.Bounds(out min, out max);
				float enter = 0, exit = distance;
				float[] from = { origin.x, origin.y }, step = { dir.x, dir.y }, low = { min.x, min.y }, high = { max.x, max.y };
				for (int axis = 0; axis < 2; axis++)
				{
					if (Math.Abs(step[axis]) < 1e-9f)
					{
						if (from[axis] < low[axis] || from[axis] > high[axis])
							exit = -1;
						continue;
					}
					float t1 = (low[axis] - from[axis]) / step[axis], t2 = (high[axis] - from[axis]) / step[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hit.collider = collider;
				}
			}
			return hit;
		}
	}
}
