// Small working replacement for PreviewLabs' file-backed PlayerPrefs: values are held in memory,
// read from a file under Application.persistentDataPath on first use, and written back by Flush.
// Not the plug-in's code: written from what the game's scripts call.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "settings.txt"); } }

		static Dictionary<string, int> Values { get { return values ?? (values = UnityEngine.PlayerPrefs.Read(File)); } }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		/// <summary>0 for a key that was never set.</summary>
		public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Flush() { UnityEngine.PlayerPrefs.Save(File, Values); }

		/// <summary>For the host: drops what was read, as a restart would.</summary>
		public static void Forget() { values = null; }
	}
}
