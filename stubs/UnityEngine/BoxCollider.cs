// Stand-in for the Unity engine: a box around its object's position, hit by rays along +z.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}
