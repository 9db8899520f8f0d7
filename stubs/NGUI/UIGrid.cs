// Stand-in for NGUI: lays its active children out in one column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(0, -cellHeight * n++, 0);
			}
		}
	}
}
