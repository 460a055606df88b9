// Stand-in for Unity's Component and Behaviour (engine stand-in): the owning GameObject, its Transform,
// GetComponent forms, and the enabled flag with OnEnable/OnDisable.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				// Only MonoBehaviours are reported: disabling an AudioSource here only clears the
				// flag, unlike Unity, which stops its sound.
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
					Engine.EnabledChanged(mb);
			}
		}
	}
}
