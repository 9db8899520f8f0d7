// Stand-in for NGUI: helpers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Instantiates the prefab as a child of parent, keeping the prefab's name.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
