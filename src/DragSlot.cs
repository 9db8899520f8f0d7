using UnityEngine;

/// <summary>
/// A weapon slot of the garage: its button, and where a dragged weapon is dropped.
/// </summary>
public class DragSlot : MonoBehaviour
{
	[SerializeField] private Garage m_garage;
	[SerializeField] private int m_slot;

	public void SelectSlot()
	{
		m_garage.OnSelectActiveSlot(m_slot);
	}
}
