using UnityEngine;

/// <summary>
/// Moves keyboard and gamepad focus.
/// </summary>
public class UINavigationHelper : MonoBehaviour
{
	public static UINavigationHelper instance;

	void Awake()
	{
		instance = this;
	}

	public void SelectObject(GameObject go)
	{
		UICamera.selectedObject = go;
	}
}
