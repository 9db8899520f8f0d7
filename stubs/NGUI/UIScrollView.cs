// Stand-in for NGUI: a scrolled list. Nothing scrolls here, so there is no offset to reset.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}
