// Stand-in for the Unity engine: loading a level only records which level was asked for, and logs it.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("Loading level " + name);
		}
	}
}
