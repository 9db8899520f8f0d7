using UnityEngine;

/// <summary>
/// Turns its object about the vertical axis while enabled.
/// </summary>
public class AutoRotate : MonoBehaviour
{
	[SerializeField] private float m_speed = 20f;

	void Update()
	{
		transform.Rotate(new Vector3(0, m_speed * Time.deltaTime, 0));
	}
}
