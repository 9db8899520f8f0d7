using UnityEngine;

/// <summary>
/// Choices carried from the menus into a battle.
/// </summary>
public class GameSettings : MonoBehaviour
{
	/// <summary>
	/// GameKeys saves the value as an int and reads 1, high, when nothing is saved.
	/// </summary>
	public enum QualitySetting
	{
		low,
		high
	}

	public static GameSettings instance;

	[HideInInspector]
	public string selectedArena;

	void Awake()
	{
		instance = this;
	}
}
