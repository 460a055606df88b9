// Engine stand-in: Instantiate. Clones a whole hierarchy, creates each component anew and copies what the
// engine serialises (public and [SerializeField] fields of serialisable types); references into the
// cloned hierarchy are remapped to the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null || original.destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(source, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map, 0);
			root.name = source.name + "(Clone)";
			if (parent != null)
				parent.AttachChild(root.transform);
			if (!setPose && parent == null && source.transform.parent != null)
			{
				setPose = true;
				position = source.transform.position;
				rotation = source.transform.rotation;
			}
			if (setPose)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			if (parent == null || parent.gameObject.inScene)
				Engine.EnterScene(root);
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject clone = new GameObject(source.name, true);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelfValue = source.activeSelfValue;
			map[source] = clone;
			foreach (Component c in source.components)
			{
				if (c.destroyed)
					continue;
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
				if (!child.gameObject.destroyed)
					clone.transform.AttachChild(CloneTree(child.gameObject, map, pairs).transform);
			return clone;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static bool Serializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && Serializable(t.GetGenericArguments()[0], false);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsAbstract || t.IsInterface || t.IsPointer)
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
				return null;
			Type t = value.GetType();
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (t.IsValueType || t == typeof(string))
				return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map, depth));
				return copy;
			}
			if (depth >= 10)
				return null;
			object instance;
			try
			{
				instance = Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				instance = RuntimeHelpers.GetUninitializedObject(t);
			}
			CopyFields(value, instance, map, depth + 1);
			return instance;
		}
	}
}
