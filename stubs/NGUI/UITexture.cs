// Stand-in for NGUI: a widget that shows a texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
