/// <summary>
/// Fixed settings and limits of the game.
/// </summary>
public class GameConstants
{
	public static readonly bool UnlockAll = false;
	/// <summary>
	/// The trial version: parts at level 1 or more cannot be upgraded (Garage.UpgradePiece).
	/// </summary>
	public const bool LiteMode = true;

	// Resources folders of the part prefabs; a prefab's name is appended.
	public const string PATH_CORE = "Parts/Cores/";
	public const string PATH_MOVEMENT_SYSTEM = "Parts/MovementSystems/";
	public const string PATH_ACTIVE_PIECES = "Parts/Weapons/";
	public const string PATH_PASSIVE_PIECES = "Parts/PassivePieces/";
	public const string PATH_BATTERIES = "Parts/Batteries/";
	public const string PATH_GENERATORS = "Parts/Generators/";

	// The full length of the garage's bars.
	public const float maximumBotHP = 1000f;
	public const float maximumBotSpeed = 20f;
	public const float maximumPieceWeight = 100f;
	public const float maximumWeaponDamage = 200f;
	public const float maximumWeaponImpulse = 50000f;
	public const int maximumWeaponProjectiles = 10;
	public const float maximumBotDamage = 500f;
	public const float maximumBotBattery = 1000f;
	public const float maximumBotGenerator = 100f;

	public const int slotPrice = 500;
	public const int ladderMaxChallengePositionAbove = 3;
	public const string battleSceneName = "Arena";
	public const int InitialPlayerCredits = 1500;
	public const int CurrentVersion = 1;

	/// <summary>
	/// The parts a new player owns, in the inventory's saved form (BattlebotUtils): lists of
	/// prefab names for cores, movement systems, weapons, passive pieces, batteries and
	/// generators.
	/// </summary>
	public const string STARTING_INVENTORY = "Mouz_0|Wheels_0|Saw_0,Flamer_0||Battery_1|Generator_1";
}
