// Stand-in for the Unity engine: saved keys. Ints, floats and strings are kept in memory and
// written as JSON to the file the host names in path.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_store = new Store();
		static string s_path;

		/// <summary>
		/// Not a Unity call: the host names the file. Setting it loads what the file holds.
		/// </summary>
		public static string path
		{
			get { return s_path; }
			set
			{
				s_path = value;
				s_store = File.Exists(value) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(value)) : new Store();
			}
		}

		public static void SetInt(string key, int value) { s_store.ints[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return s_store.ints.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetFloat(string key, float value) { s_store.floats[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return s_store.floats.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetString(string key, string value) { s_store.strings[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { string v; return s_store.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static void DeleteKey(string key)
		{
			s_store.ints.Remove(key);
			s_store.floats.Remove(key);
			s_store.strings.Remove(key);
		}

		public static void Save()
		{
			if (!string.IsNullOrEmpty(s_path))
			{
				File.WriteAllText(s_path, JsonSerializer.Serialize(s_store));
			}
		}
	}
}
