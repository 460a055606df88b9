// Stand-in for Unity's 2D physics (engine stand-in): box colliders (turned with their object) and circle
// colliders, Rigidbody2D velocity moving its transform each fixed step, and OnTriggerEnter2D once per new overlap
// of two colliders when one is a trigger. No other physics. Also the 3D Collider/BoxCollider, kept only as
// enabled flags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector2 m_Offset;

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

		internal Vector2 WorldCenter()
		{
			Vector3 s = transform.lossyScale;
			return transform.position + transform.rotation * new Vector3(m_Offset.x * s.x, m_Offset.y * s.y, 0f);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;

		public Vector2 size { get { return m_Size; } set { m_Size = value; } }
	}

	public class CircleCollider2D : Collider2D
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] Vector2 m_Velocity;

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider { }

	static class Physics2DWorld
	{
		static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null)
					go.transform.position += (Vector3)body.velocity * dt;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
					if (c.enabled)
						colliders.Add(c);
			}
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b))
						continue;
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
			{
				Tell(pair.Key, pair.Value);
				Tell(pair.Value, pair.Key);
			}
		}

		static void Tell(Collider2D self, Collider2D other)
		{
			if (!self.gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
				if (mb.awoken)
					Engine.Send(mb, "OnTriggerEnter2D", other);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && b is CircleCollider2D)
			{
				float r = Radius((CircleCollider2D)a) + Radius((CircleCollider2D)b);
				return (a.WorldCenter() - b.WorldCenter()).magnitude < r;
			}
			if (a is BoxCollider2D && b is BoxCollider2D)
			{
				// Boxes turned with their objects: they overlap unless one of their four axes separates them.
				BoxCollider2D p = (BoxCollider2D)a, q = (BoxCollider2D)b;
				Vector3 d = a.WorldCenter() - b.WorldCenter();
				foreach (Vector3 axis in new[] { Axis(p, Vector3.right), Axis(p, Vector3.up), Axis(q, Vector3.right), Axis(q, Vector3.up) })
					if (Math.Abs(Vector3.Dot(d, axis)) >= Extent(p, axis) + Extent(q, axis))
						return false;
				return true;
			}
			CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
			BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
			// The box's point closest to the circle's center, found along the box's own axes.
			Vector2 h = Half(box);
			Vector3 c = circle.WorldCenter() - box.WorldCenter(), x = Axis(box, Vector3.right), y = Axis(box, Vector3.up);
			Vector3 nearest = x * Mathf.Clamp(Vector3.Dot(c, x), -h.x, h.x) + y * Mathf.Clamp(Vector3.Dot(c, y), -h.y, h.y);
			return (nearest - c).magnitude < Radius(circle);
		}

		// A box's own axis (right or up) turned by its object's rotation.
		static Vector3 Axis(BoxCollider2D b, Vector3 local)
		{
			return b.transform.rotation * local;
		}

		// Half the box's width along a world axis.
		static float Extent(BoxCollider2D b, Vector3 axis)
		{
			Vector2 h = Half(b);
			return h.x * Math.Abs(Vector3.Dot(Axis(b, Vector3.right), axis)) + h.y * Math.Abs(Vector3.Dot(Axis(b, Vector3.up), axis));
		}

		static float Radius(CircleCollider2D c)
		{
			Vector3 s = c.transform.lossyScale;
			return c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}

		static Vector2 Half(BoxCollider2D b)
		{
			Vector3 s = b.transform.lossyScale;
			return new Vector2(Math.Abs(b.size.x * s.x) / 2f, Math.Abs(b.size.y * s.y) / 2f);
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
