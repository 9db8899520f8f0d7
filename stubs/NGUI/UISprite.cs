// Stand-in for NGUI: a picture from the atlas, named by its sprite name.
public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
