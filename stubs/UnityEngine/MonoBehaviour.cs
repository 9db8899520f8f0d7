// Stand-in for the Unity engine: the base of game scripts. Engine runs their Awake, Start and
// Update, their Invoke calls and their coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		/// <summary>
		/// Runs the routine at once up to its first yield, then goes on in later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.AddCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Invoke(this, methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
