// Stand-in for the Unity engine: input that the host feeds (touches and typed text) and that
// scripts read. No gamepad is ever connected.
namespace UnityEngine
{
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		/// <summary>
		/// The characters typed this frame; "\n" is the Enter key.
		/// </summary>
		public static string inputString = string.Empty;

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static string[] GetJoystickNames()
		{
			return new string[0];
		}
	}
}
