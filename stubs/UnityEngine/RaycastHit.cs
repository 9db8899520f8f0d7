// Stand-in for the Unity engine: what a ray hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}
}
