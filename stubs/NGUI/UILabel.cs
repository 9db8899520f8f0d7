// Stand-in for NGUI: a line of text.
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
