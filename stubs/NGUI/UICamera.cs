// Stand-in for NGUI: the camera that sends the UI events. The host delivers the events here and
// sets current and currentTouch as NGUI would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static UICamera current;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject selectedObject;

	public LayerMask eventReceiverMask = -1;

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}
}
