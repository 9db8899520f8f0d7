// Stand-in for the Unity engine: a physics body; nothing moves it here.
namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		None,
		FreezeAll
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}
}
