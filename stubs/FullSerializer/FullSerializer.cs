// Stand-in for the FullSerializer namespace: the code only imports it, so one empty type makes it exist.
namespace FullSerializer
{
	internal static class FullSerializerNamespace
	{
	}
}
