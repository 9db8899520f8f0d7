using UnityEngine;

/// <summary>
/// Touch input. A touch that ends is still counted in the frame it ends, with TouchEnd true.
/// </summary>
public class InputManager
{
	public static int TouchCount()
	{
		return Input.touchCount;
	}

	public static Vector2 TouchPosition(int index)
	{
		return Input.GetTouch(index).position;
	}

	public static Vector2 TouchDeltaPosition(int index)
	{
		return Input.GetTouch(index).deltaPosition;
	}

	public static bool TouchEnd(int index)
	{
		return Input.GetTouch(index).phase == TouchPhase.Ended;
	}
}
