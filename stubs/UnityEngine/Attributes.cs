// Stand-in for Unity's field attributes (engine stand-in): SerializeField makes Instantiate copy a
// non-public field; HideInInspector changes nothing here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
