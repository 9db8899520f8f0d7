// Stand-in for NGUI: lays its active children out in rows of a fixed number of columns.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 4;
	public float cellSize = 50f;

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(cellSize * (n % columns), -cellSize * (n / columns), 0);
				n++;
			}
		}
	}
}
