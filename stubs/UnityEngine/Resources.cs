// Stand-in for the Unity engine: assets loaded by path. Prefabs and textures are the ones the host
// registers; text files come from the Resources folder beside the program, as TextAsset.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		/// <summary>
		/// Not a Unity call: the host puts an asset under its Resources path.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			s_assets[path] = asset;
		}

		/// <summary>
		/// Null when nothing is found under the path.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (s_assets.TryGetValue(path, out asset))
			{
				return asset;
			}
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file))
			{
				TextAsset text = new TextAsset();
				text.name = Path.GetFileName(path);
				text.text = File.ReadAllText(file);
				return text;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		internal static void Clear()
		{
			s_assets.Clear();
		}
	}
}
