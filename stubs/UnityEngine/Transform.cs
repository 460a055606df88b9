// Stand-in for Unity's Transform (engine stand-in): the hierarchy with local and world position,
// rotation and scale; Find by child name, GetChild, childCount.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Transform, this stub cannot be enumerated over its children; use childCount
	/// and GetChild instead.
	/// </summary>
	public class Transform : Component
	{
		[SerializeField] Vector3 m_LocalPosition = Vector3.zero;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return parentValue == null ? m_LocalPosition : parentValue.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? m_LocalRotation : parentValue.rotation * m_LocalRotation; }
			set { m_LocalRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? m_LocalScale : Vector3.Scale(parentValue.lossyScale, m_LocalScale); }
		}

		/// <summary>
		/// Read-only here, while Unity's up can also be set.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 local)
		{
			return position + rotation * Vector3.Scale(lossyScale, local);
		}

		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (world - position);
			Vector3 s = lossyScale;
			return new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (value == parentValue)
					return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				if (parentValue != null)
					parentValue.children.Remove(this);
				parentValue = value;
				if (value != null)
					value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
				Engine.Reparented(this, wasActive);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentValue != null)
					t = t.parentValue;
				return t;
			}
		}

		// Parenting without messages or keeping world values (used while cloning).
		internal void AttachChild(Transform child)
		{
			child.parentValue = this;
			children.Add(child);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Matches only direct children by exact name; Unity's Find also takes slash-separated
		/// paths.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == name)
					return c;
			return null;
		}
	}
}
