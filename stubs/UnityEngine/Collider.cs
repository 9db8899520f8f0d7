// Stand-in for the Unity engine: the base of colliders.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
