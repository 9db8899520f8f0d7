// Stand-in for the Unity engine: the log, written to standard error as Unity writes its own log
// file, so the screen output stays apart.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
