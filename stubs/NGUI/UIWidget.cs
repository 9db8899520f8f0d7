// Stand-in for NGUI: the base of what is drawn. It keeps its colour for a reader to see.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// Plain: the native size is taken as one unit, so the scale goes back to one.
	/// </summary>
	public void MakePixelPerfect()
	{
		cachedTransform.localScale = Vector3.one;
	}
}
