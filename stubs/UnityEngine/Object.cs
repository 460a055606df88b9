// Stand-in for Unity's Object (engine stand-in): name, fake-null comparison of destroyed objects,
// Instantiate, Destroy and DontDestroyOnLoad (of GameObjects).
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; } = "";

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		// A GameObject goes at the frame's end; any other object (a texture) at once. Every caller
		// keeps whole GameObjects.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject || (object)obj == null)
				Engine.DestroyLater((GameObject)obj);
			else
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.KeepOnLoad((GameObject)target);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return Compare(this, other as Object) && (other == null || other is Object);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		static bool Compare(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return Compare(a, b); }
		public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
	}
}
