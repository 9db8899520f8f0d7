// Stand-in for the Unity engine: a rotation, kept plainly as its Euler angles.
namespace UnityEngine
{
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q.eulerAngles = euler;
			return q;
		}
	}
}
