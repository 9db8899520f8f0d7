using UnityEngine;

/// <summary>
/// Hands out skins and parts won in play, and tells the player.
/// </summary>
public class RewardManager : MonoBehaviour
{
	public static RewardManager instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Takes the core's prefab name; the unlock is kept under its id, which all its levels share.
	/// </summary>
	public void UnlockSkin(string coreName, int skin)
	{
		BotCore core = ((GameObject)Resources.Load(GameConstants.PATH_CORE + coreName)).GetComponent<BotCore>();
		GameKeys.UnlockSkin(core.id, skin);
		PopupManager.instance.Show(string.Format(Localization.Get("skin_unlocked"), core.id.ToUpper()), null, Localization.Get("ok"), null, string.Empty);
	}

	public void UnlockReward(string pieceName, BattlebotUtils.BotPartType type, bool showMessage)
	{
		BotComponent piece = ((GameObject)Resources.Load(PartPath(type) + pieceName)).GetComponent<BotComponent>();
		GameKeys.SetUnlockedPiece(piece.id, piece.name);
		if (showMessage)
		{
			PopupManager.instance.Show(string.Format(Localization.Get("piece_unlocked"), piece.id.ToUpper()), null, Localization.Get("ok"), null, string.Empty);
		}
	}

	private static string PartPath(BattlebotUtils.BotPartType type)
	{
		switch (type)
		{
			case BattlebotUtils.BotPartType.core:
				return GameConstants.PATH_CORE;
			case BattlebotUtils.BotPartType.movement:
				return GameConstants.PATH_MOVEMENT_SYSTEM;
			case BattlebotUtils.BotPartType.battery:
				return GameConstants.PATH_BATTERIES;
			case BattlebotUtils.BotPartType.generator:
				return GameConstants.PATH_GENERATORS;
			case BattlebotUtils.BotPartType.passive_piece:
				return GameConstants.PATH_PASSIVE_PIECES;
		}
		return GameConstants.PATH_ACTIVE_PIECES;
	}
}
