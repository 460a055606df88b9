// Stand-in for Unity's 2D physics (engine stand-in): box and circle colliders, Rigidbody2D velocity moving
// its transform each fixed step, and OnTriggerEnter2D once per new overlap of two colliders when one is a
// trigger. No other physics. Also the 3D Collider/BoxCollider, kept only as enabled flags.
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
				Vector2 ha = Half((BoxCollider2D)a), hb = Half((BoxCollider2D)b);
				Vector2 d = a.WorldCenter() - b.WorldCenter();
				return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y;
			}
			CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
			BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
			Vector2 h = Half(box), c = circle.WorldCenter(), center = box.WorldCenter();
			float nx = Mathf.Clamp(c.x, center.x - h.x, center.x + h.x);
			float ny = Mathf.Clamp(c.y, center.y - h.y, center.y + h.y);
			return (new Vector2(nx, ny) - c).magnitude < Radius(circle);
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
