// Stand-in for the Unity engine's player loop, for the host that stands in for Unity's scene files:
// it keeps the scene's objects, runs the life cycle (Awake, Start, Update, coroutines, LateUpdate,
// end of frame), destroys objects, loads scenes from the host's builders and prints what the game
// outputs. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int steppedInFrame;
			public bool atEndOfFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Object> doomed = new HashSet<Object>();
		static List<Routine> routines = new List<Routine>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static bool building;
		internal static int frameCount;
		internal static string pendingScene;
		/// <summary>How many scenes have loaded, so the host can let a new scene start before it shows it.</summary>
		public static int LoadCount { get; private set; }

		/// <summary>Every line the game printed: logs, sounds, scene loads, URLs and quit.</summary>
		public static readonly List<string> Output = new List<string>();
		public static event Action<string> Printed;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void Print(string line)
		{
			Output.Add(line);
			if (Printed != null) Printed(line);
		}

		/// <summary>Registers a scene builder; the order of the calls is the build order.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Destroys every object and forgets the scenes, the time, the input and the saved values read.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) go.DestroyNow();
			doomed.Clear();
			routines.Clear();
			scenes.Clear();
			Output.Clear();
			frameCount = 0;
			pendingScene = null;
			Application.loadedLevel = -1;
			Application.loadedLevelName = null;
			Application.quitRequested = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 640;
			Screen.height = 960;
			Input.Reset();
			PlayerPrefs.values = null;
			PreviewLabs.PlayerPrefs.Forget();
		}

		/// <summary>Creates objects as a scene file would: their Awake runs once all of them exist.</summary>
		public static void Build(Action build)
		{
			building = true;
			int first = objects.Count;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList()) AwakeAll(go);
		}

		internal static void AwakeAll(GameObject go)
		{
			if (building) return;
			foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform.children.ToList()) AwakeAll(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed) return;
			b.awoken = true;
			b.Call("Awake");
		}

		static bool Runs(MonoBehaviour b) { return b != null && b.gameObject.activeInHierarchy && b.destroyAt > Time.time; }

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, end of frame, destroys, scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			List<MonoBehaviour> live = objects.ToList().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (Runs(b) && !b.started) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in live) if (Runs(b)) b.Call("Update");
			foreach (Routine r in routines.ToList())
				if (!r.atEndOfFrame && r.steppedInFrame != frameCount && r.resumeAt <= Time.time + 0.0001f) Step(r);
			foreach (MonoBehaviour b in live) if (Runs(b)) b.Call("LateUpdate");
			foreach (Routine r in routines.ToList()) if (r.atEndOfFrame) Step(r);
			foreach (Object o in doomed.Where(o => o.destroyAt <= Time.time).ToList())
			{
				doomed.Remove(o);
				if (!o.destroyed) o.DestroyNow();
			}
			if (pendingScene != null) LoadNow();
		}

		internal static void Step(Routine r)
		{
			routines.Remove(r);
			if (!Runs(r.owner) || !r.body.MoveNext()) return;
			object wait = r.body.Current;
			r.steppedInFrame = frameCount;
			r.atEndOfFrame = wait is WaitForEndOfFrame;
			r.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		static void LoadNow()
		{
			string name = pendingScene;
			pendingScene = null;
			int index = scenes.FindIndex(s => s.name == name);
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToList()) go.DestroyNow();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			LoadCount++;
			Print("load " + name);
			Build(scenes[index].build);
		}
	}
}
