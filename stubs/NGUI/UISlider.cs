// Stand-in for NGUI: a bar filled from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public UIWidget foregroundWidget;
	float m_value;

	public float value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
