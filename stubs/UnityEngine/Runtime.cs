// Engine stand-in: the scene, the life cycle of behaviours (Awake, OnEnable, Start, OnDisable, OnDestroy),
// message methods found by name, coroutines, outside services' answers, Destroy and scene loading. The public driver
// is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> pendingDestroys = new List<GameObject>();
		static readonly List<Action> answers = new List<Action>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messageCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static bool inFrame, building;
		static int pendingLevel = -1;
		static int frameCount;
		static double time;
		internal static double timeSinceLevelLoad;
		const double Tolerance = 1e-5;

		internal static List<GameObject> SceneObjects()
		{
			scene.RemoveAll(g => g.destroyed || !g.inScene);
			return new List<GameObject>(scene);
		}

		internal static void AddToScene(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		// A cloned hierarchy enters the scene: its behaviours get Awake and OnEnable where active.
		internal static void EnterScene(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
			{
				AddToScene(g);
				behaviours.AddRange(Behaviours(g));
			}
			if (!building)
				WakeTree(root);
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(go);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children)
					list.Add(child.gameObject);
			return list;
		}

		static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
				if (c is MonoBehaviour && !c.destroyed)
					list.Add((MonoBehaviour)c);
			return list;
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !c.owner.inScene)
				return;
			behaviours.Add(mb);
			if (!building && c.owner.activeInHierarchy)
				Wake(mb);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
			{
				mb.enableCalled = true;
				Send(mb, "OnEnable");
			}
		}

		// Wakes every behaviour of the active part of go's hierarchy.
		internal static void WakeTree(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
				if (g.inScene && g.activeInHierarchy)
					foreach (MonoBehaviour mb in Behaviours(g))
						if (g.activeInHierarchy)
							Wake(mb);
		}

		internal static void Activated(GameObject go)
		{
			if (!building)
				WakeTree(go);
		}

		internal static void Deactivated(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(go);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children)
					if (child.gameObject.activeSelf)
						list.Add(child.gameObject);
			foreach (GameObject g in list)
				foreach (MonoBehaviour mb in Behaviours(g))
				{
					StopCoroutines(mb, null);
					Disable(mb);
				}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled)
				return;
			mb.enableCalled = false;
			Send(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.owner == null || !mb.owner.inScene || !mb.owner.activeInHierarchy || building)
				return;
			if (mb.enabled)
				Wake(mb);
			else
				Disable(mb);
		}

		internal static void Reparented(Transform t, bool wasActive)
		{
			GameObject go = t.gameObject;
			Transform p = t.parent;
			if (go.inScene && p != null && !p.gameObject.inScene)
			{
				// parented under a prefab part: becomes a prefab part itself
				foreach (GameObject g in Subtree(go))
					g.inScene = false;
				return;
			}
			if (!go.inScene)
				return;
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
				Activated(go);
			else if (!now && wasActive)
				Deactivated(go);
		}

		internal static void KeepOnLoad(GameObject go)
		{
			go.transform.root.gameObject.persistent = true;
		}

		// ---- message methods ----

		// The method of that name on the most derived class that declares it (any visibility).
		static MethodInfo FindMessage(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (messageCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name)
					{
						found = m;
						break;
					}
			messageCache[key] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			if (m != null)
				Call(mb, m, args);
		}

		static object Call(object target, MethodInfo m, object[] args)
		{
			object[] pass = m.GetParameters().Length == args.Length ? args : new object[m.GetParameters().Length];
			try
			{
				return m.Invoke(target, pass);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- coroutines ----

		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string methodName)
		{
			for (Type t = mb.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == methodName && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && m.GetParameters().Length <= 1)
						return Call(mb, m, new object[0]) as IEnumerator;
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (mb.destroyed || !mb.owner.inScene || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = mb;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			object yielded = co.routine.Current;
			co.resumeFrame = frameCount + 1;
			co.resumeTime = 0;
			co.waitFor = null;
			// Any other yielded value waits one frame here, as null does, while Unity resumes a
			// WaitForEndOfFrame later in the same frame.
			if (yielded is WaitForSeconds)
				co.resumeTime = time + ((WaitForSeconds)yielded).seconds;
			else if (yielded is Coroutine)
				co.waitFor = (Coroutine)yielded;
			else if (yielded is IEnumerator)
				co.waitFor = StartCoroutine(co.owner, (IEnumerator)yielded, null);
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				if (frameCount < co.resumeFrame || time + Tolerance < co.resumeTime || (co.waitFor != null && !co.waitFor.done))
					continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Stops the coroutines of mb started by that method name, or all of them when methodName is null.
		internal static void StopCoroutines(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb && (methodName == null || co.methodName == methodName))
					co.done = true;
		}

		// ---- destroying ----

		internal static void DestroyLater(GameObject go)
		{
			if ((object)go != null && !go.destroyed)
				pendingDestroys.Add(go);
		}

		// Destroys what was asked for, and what their OnDisable and OnDestroy ask for.
		static void ProcessDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				List<GameObject> due = new List<GameObject>(pendingDestroys);
				pendingDestroys.Clear();
				foreach (GameObject go in due)
					if (!go.destroyed)
						DestroyObject(go);
			}
		}

		static void DestroyObject(GameObject go)
		{
			List<GameObject> all = Subtree(go);
			if (go.inScene)
			{
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in Behaviours(g))
						Disable(mb);
				foreach (GameObject g in all)
					foreach (MonoBehaviour mb in Behaviours(g))
						Ending(mb);
			}
			Transform p = go.transform.parent;
			if (p != null)
				p.children.Remove(go.transform);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				g.inScene = false;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		static void Ending(MonoBehaviour mb)
		{
			StopCoroutines(mb, null);
			if (mb.awoken)
				Send(mb, "OnDestroy");
			mb.EngineAfterDestroy();
		}

		// ---- answers of outside services ----

		// An outside service's answer (App42's callbacks): it runs on the next frame, not inside the call.
		internal static void AnswerNextFrame(Action answer)
		{
			answers.Add(answer);
		}

		// Runs the answers that arrived before this frame; one asked for while they run waits for the next.
		static void RunAnswers()
		{
			List<Action> due = new List<Action>(answers);
			answers.Clear();
			foreach (Action answer in due)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
		}

		// ---- scenes ----

		internal static void LoadLevel(int index)
		{
			if (!scenes.ContainsKey(index))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (inFrame)
			{
				pendingLevel = index;
				return;
			}
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.persistent && !go.destroyed)
					DestroyObject(go);
			timeSinceLevelLoad = 0;
			building = true;
			try
			{
				scenes[index]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null)
					WakeTree(go);
		}

		// ---- the frame ----

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.owner.inScene && mb.enabled && mb.owner.activeInHierarchy;
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.awoken && !mb.started && Runs(mb))
					{
						any = true;
						mb.started = true;
						Send(mb, "Start");
					}
			}
		}

		static void CallAll(string message)
		{
			behaviours.RemoveAll(b => b.destroyed);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb))
					Send(mb, message);
		}

		static void Frame()
		{
			inFrame = true;
			frameCount++;
			Input.BeginFrame();
			// Each frame lasts exactly one fixed step, so FixedUpdate and the physics step run
			// once per frame while time runs and never when timeScale is 0, while Unity's frames
			// vary in length and it runs FixedUpdate zero or more times per frame.
			float dt = FixedStep * Time.timeScale;
			Time.deltaTime = dt;
			time += dt;
			timeSinceLevelLoad += dt;
			RunStarts();
			if (dt > 0f)
			{
				CallAll("FixedUpdate");
				Physics2DWorld.Step(dt);
			}
			RunAnswers();
			RunStarts();
			CallAll("Update");
			ResumeCoroutines();
			RunStarts();
			CallAll("LateUpdate");
			GUI.BeginPass();
			CallAll("OnGUI");
			GUI.EndPass();
			Input.EndFrame();
			EndFrame();
		}

		// The end of a frame: pending destroys, then a level load asked for during it.
		static void EndFrame()
		{
			ProcessDestroys();
			inFrame = false;
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>
		/// No OnApplicationQuit is sent before this teardown, unlike Unity when the application
		/// quits.
		/// </summary>
		static void ClearRuntime()
		{
			// As when the application quits: every object gets OnDisable and OnDestroy, so what it
			// subscribed to static events is let go before the next run.
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.destroyed)
					DestroyObject(go);
			foreach (GameObject go in scene)
				foreach (GameObject g in Subtree(go))
				{
					g.destroyed = true;
					foreach (Component c in g.components)
						c.destroyed = true;
				}
			scene.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			answers.Clear();
			scenes.Clear();
			inFrame = building = false;
			pendingLevel = -1;
			frameCount = 0;
			time = timeSinceLevelLoad = 0;
		}
	}
}
