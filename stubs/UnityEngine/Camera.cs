// Stand-in for the Unity engine: a camera with a plain orthographic mapping. One screen pixel is
// one world unit, offset by the camera's position, and rays go straight along +z.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + position;
		}
	}
}
