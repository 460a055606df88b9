using UnityEngine;

namespace Example
{
	/// <summary>
	/// Short forms for building scene objects and prefabs in code.
	/// </summary>
	public static class Build
	{
		/// <summary>
		/// A prefab, outside the scene, that Resources.Load finds by its name.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = Engine.NewPrefab(name);
			Engine.RegisterResource(name, prefab);
			return prefab;
		}

		/// <summary>
		/// A named child; parented before any component is added, so a prefab's parts stay outside
		/// the scene.
		/// </summary>
		public static GameObject Child(GameObject parent, string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Child(parent, name, active).AddComponent<T>();
		}

		/// <summary>
		/// An NGUI button: a sprite with a (3D) box collider that takes the clicks. One that the code
		/// switches off or hides, by itself or with its page, is named after the method its click calls,
		/// under the object of that method's component, so that the host's `call` finds it.
		/// </summary>
		public static GameObject Button(GameObject parent, string name, bool active = true)
		{
			GameObject button = Child(parent, name, active);
			button.AddComponent<UISprite>();
			button.AddComponent<BoxCollider>();
			return button;
		}
	}
}
