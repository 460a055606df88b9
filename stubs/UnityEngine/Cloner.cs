// Engine stand-in: Instantiate. Clones a whole hierarchy, creates each component anew and copies what the
// engine serialises (public and [SerializeField] fields of serialisable types); references into the
// cloned hierarchy are remapped to the clones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		// Every caller instantiates a GameObject. Without a pose the clone takes the original's world pose.
		internal static Object Instantiate(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(source, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			if (!setPose)
			{
				position = source.transform.position;
				rotation = source.transform.rotation;
			}
			root.transform.position = position;
			root.transform.rotation = rotation;
			Engine.EnterScene(root);
			return root;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject clone = new GameObject(source.name, true);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			foreach (Component c in source.components)
			{
				Component copy;
				if (c is Transform)
					copy = clone.transform;
				else
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.owner = clone;
					clone.components.Add(copy);
				}
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children)
				clone.transform.AttachChild(CloneTree(child.gameObject, map, pairs).transform);
			return clone;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// The kinds of field that the game's components have: primitives, enums, strings, engine objects,
		// [Serializable] structs (Vector3, Color, ...) and one-dimensional arrays of these.
		static bool Serializable(Type t, bool allowArray)
		{
			if (t.IsArray)
				return allowArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			return t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Array source = value as Array;
			if (source == null)
				return value;
			Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
			for (int i = 0; i < source.Length; i++)
				copy.SetValue(CopyValue(source.GetValue(i), map), i);
			return copy;
		}
	}
}
