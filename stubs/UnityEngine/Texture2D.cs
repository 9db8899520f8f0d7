// Stand-in for the Unity engine: a 2D image asset; it holds no pixels here.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
