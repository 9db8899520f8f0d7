// Stand-in for the Unity engine: float helpers.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}
	}
}
