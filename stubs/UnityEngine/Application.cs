// Stand-in for the Unity engine's Application, PlayerPrefs and Physics. Scenes come from the
// host's builders; URLs, quit and screenshots are printed and recorded, since there is no store,
// no window and no renderer. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "savedata");
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; } = -1;
		public static bool quitRequested { get; internal set; }

		/// <summary>Takes effect at the end of the frame. An unknown scene logs an error and loads nothing.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.scenes.Any(s => s.name == name))
				Engine.pendingScene = name;
			else
				Debug.LogError("Level '" + name + "' is not in the list of scenes");
		}

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.scenes.Count)
				LoadLevel(Engine.scenes[index].name);
			else
				Debug.LogError("Level " + index + " is not in the list of scenes");
		}

		public static void OpenURL(string url)
		{
			Engine.Print("open " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Engine.Print("quit");
		}

		/// <summary>There is no renderer: writes a blank 1 x 1 PNG under that name.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
			Engine.Print("screenshot " + filename);
		}
	}

	/// <summary>Unity's own PlayerPrefs, kept in a file under persistentDataPath and written on each change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "unity-prefs.txt"); } }

		public static int GetInt(string key)
		{
			Load();
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
			Save(File, values);
		}

		static void Load() { if (values == null) values = Read(File); }

		internal static Dictionary<string, int> Read(string file)
		{
			if (!System.IO.File.Exists(file)) return new Dictionary<string, int>();
			return System.IO.File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		internal static void Save(string file, Dictionary<string, int> values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Physics
	{
		static IEnumerable<RaycastHit> Hits(Ray ray)
		{
			foreach (GameObject go in Engine.objects.Where(go => go.activeInHierarchy).ToList())
				foreach (Collider c in go.components.OfType<Collider>())
					if (c.Raycast(ray, out RaycastHit hit, float.MaxValue))
						yield return hit;
		}

		/// <summary>The nearest collider along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = Hits(ray).OrderBy(h => h.distance).FirstOrDefault();
			return hitInfo.collider != null;
		}

		/// <summary>Whether any collider lies within that distance along the ray.</summary>
		public static bool Raycast(Ray ray, float maxDistance) { return Hits(ray).Any(h => h.distance <= maxDistance); }
	}
}
