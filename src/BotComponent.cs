using UnityEngine;

/// <summary>
/// What every bot part has. Its GameObject's name is the prefab name, unique per level, which the
/// inventory keeps; id names the part across all its levels.
/// </summary>
public class BotComponent : MonoBehaviour
{
	public string id;
	public int price;
	public int upgradePrice;
	public int level;
	public float weight;
	public string iconID;
	/// <summary>
	/// Prefab name of the next level, under the same Resources folder; empty at the top level.
	/// </summary>
	public string upgradedPieceName;
	/// <summary>
	/// Localization key of the part's description.
	/// </summary>
	public string descriptionID;
	/// <summary>
	/// Texture name under Resources/TeamLogos; empty for no team.
	/// </summary>
	public string teamID;
	/// <summary>
	/// Listed only once GameKeys.CheckUnlockedPiece is true for it.
	/// </summary>
	public bool unlockable;
}
