using UnityEngine;

/// <summary>
/// The paint colours offered by the colour picker, and schemes of three colours that go together.
/// </summary>
public class BotColors : MonoBehaviour
{
	[System.Serializable]
	public class ColorScheme
	{
		public Color Color1;
		public Color Color2;
		public Color Color3;
	}

	public Color[] Colors;
	public ColorScheme[] ColorSchemes;
}
