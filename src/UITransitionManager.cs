using UnityEngine;

/// <summary>
/// Moves from one scene to another.
/// </summary>
public class UITransitionManager : MonoBehaviour
{
	public static UITransitionManager instance;

	void Awake()
	{
		instance = this;
	}

	public void BringLevel(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
