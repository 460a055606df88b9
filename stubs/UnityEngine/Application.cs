// Stand-in for Unity's Application (engine stand-in): LoadLevel through the scene builders that the host
// registered (Engine.RegisterScene); OpenURL is only logged; Quit is logged and ends the frames and the host
// (Engine.QuitRequested).
namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(int index) { Engine.LoadScene(index); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { Debug.Log("Quit"); Engine.QuitRequested = true; }
	}
}
