// Stand-in for the Unity engine: what a coroutine yields to wait a number of seconds.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}
}
