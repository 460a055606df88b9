// Engine stand-in: the one static driver of the stand-in's own (not a Unity class). The example and the
// tests use it to build scenes and prefabs, step frames, set input, press OnGUI buttons and reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		// Seconds per frame before Time.timeScale (Time.deltaTime = FixedStep * timeScale).
		const float FixedStep = 0.02f;
		static string playerPrefsFile;

		// When set, PlayerPrefs are loaded from this file now and written to it on every change.
		public static string PlayerPrefsFile
		{
			get { return playerPrefsFile; }
			set { playerPrefsFile = value; PlayerPrefs.Load(value); }
		}

		// The folder that answers WWW requests (<WwwFolder>/<host>/<path>): there is no real network request.
		public static string WwwFolder { get; set; }

		// Set by Application.Quit: the frames stop, and the host ends.
		public static bool QuitRequested { get; internal set; }

		// What the last OnGUI pass drew: "[Button] label", "label text", "[TextField] text".
		public static IList<string> LastGuiPass { get { return GUI.lastPass; } }

		// Destroys every object as a quit does (OnDisable, OnDestroy); clears time, input, GUI, PlayerPrefs, settings
		// and registries.
		public static void Reset()
		{
			ClearRuntime();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.Reset();
			Physics2DWorld.Reset();
			Random.Seed(1);
			playerPrefsFile = null;
			WwwFolder = null;
			PlayerPrefs.Reset();
			QuitRequested = false;
		}

		public static void RegisterScene(int index, Action build)
		{
			scenes[index] = build;
		}

		// Same as Application.LoadLevel: during a frame it takes effect at the frame's end.
		public static void LoadScene(int index)
		{
			LoadLevel(index);
		}

		// Runs what the host does during a frame, such as a click or an animation event: the destroys and the
		// level load it asks for happen at its end, as at a frame's end.
		public static void Run(Action action)
		{
			inFrame = true;
			try
			{
				action();
			}
			finally
			{
				EndFrame();
			}
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		// An asset that Resources.Load(path) returns (a prefab from NewPrefab, a TextAsset, ...).
		public static void RegisterResource(string path, Object asset)
		{
			Resources.registry[path] = asset;
		}

		// A GameObject outside the scene: it gets no messages, nor do its children and components.
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, true);
		}

		// The components of that type (or deriving from it) on objects active in the scene.
		public static List<Component> ActiveComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed)
							list.Add(c);
			return list;
		}

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		public static void SetMousePosition(Vector3 value) { Input.mousePosition = value; }

		// Input.GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key) { Input.keysNext.Add(key); }

		// Input.GetMouseButtonDown(button) is true during the next frame only.
		public static void PressMouseButton(int button) { Input.buttonsNext.Add(button); }

		// The next OnGUI pass's Nth Button with this label (counting from 1) returns true (once).
		public static void PressGuiButton(string label, int n) { GUI.pressed.Add(label + "#" + n); }
	}
}
