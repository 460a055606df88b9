using UnityEngine;

namespace Example
{
	/// <summary>
	/// Unity's scenes and prefabs, built in code.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(0, () => { });
		}
	}
}
