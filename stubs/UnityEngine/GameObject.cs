// Stand-in for Unity's GameObject (engine stand-in): name, tag, active state, components, and the
// scene-wide lookups (Find by name, FindGameObjectWithTag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;      // part of the running scene (not a prefab part, not destroyed)
		internal bool persistent;   // kept by DontDestroyOnLoad

		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag is set that is not
		/// defined in its tag manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			if (!prefab)
				Engine.AddToScene(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (inScene && wasActive != activeInHierarchy)
			{
				if (value)
					Engine.Activated(this);
				else
					Engine.Deactivated(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, list);
		}

		/// <summary>
		/// Only an exact name matches here, while Unity's Find also reads a name containing '/' as
		/// a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
