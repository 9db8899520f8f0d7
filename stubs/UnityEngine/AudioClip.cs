// Stand-in for the Unity engine: a sound asset; it holds no samples here.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
