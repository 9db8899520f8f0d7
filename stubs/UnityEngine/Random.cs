// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return s_random.Next(min, max);
		}
	}
}
