// Stand-in for the Unity engine: marks a private field that the editor saves with the scene.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}
}
