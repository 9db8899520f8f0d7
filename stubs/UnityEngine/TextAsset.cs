// Stand-in for the Unity engine: a text file loaded from Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
