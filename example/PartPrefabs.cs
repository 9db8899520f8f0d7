/*
 * Creates every part prefab as a child of the given inactive object, sets its serialized values,
 * and registers it with Resources under its GameConstants folder plus its name. Each base part is
 * added to one of five static lists, which GarageScene copies into the garage store. The level-1
 * upgrades Mouz_1 and Saw_1 are registered but not listed; only the upgradedPieceName of the part
 * before them names them. A blank texture is also registered as TeamLogos/Rumble, matching the
 * team given to the Mouz cores.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The part prefabs, registered with Resources under GameConstants' folders, and the placeholder
/// team logos (blank textures). Scene data.
/// </summary>
public static class PartPrefabs
{
	/// <summary>
	/// Filled only by Register; BuildGarage reads them with AddRange, so they must be filled before
	/// the garage is built.
	/// </summary>
	public static List<BotCore> cores = new List<BotCore>();
	public static List<BotMovementSystem> movementSystems = new List<BotMovementSystem>();
	public static List<BotSlotPiece> weapons = new List<BotSlotPiece>();
	public static List<BotBattery> batteries = new List<BotBattery>();
	public static List<BotEnergyGenerator> generators = new List<BotEnergyGenerator>();

	const BotSlotPiece.PiecePositioning FRONTAL = BotSlotPiece.PiecePositioning.frontal;
	const BotSlotPiece.PiecePositioning TOP = BotSlotPiece.PiecePositioning.top;
	const BotSlotPiece.PiecePositioning LATERAL = BotSlotPiece.PiecePositioning.lateral;

	/// <summary>
	/// The prefabs live under prefabs, an inactive object, so they never run themselves.
	/// </summary>
	public static void Register(GameObject prefabs)
	{
		// The lists are cleared first, so calling Register again does not duplicate their entries.
		// It does create a new set of prefab objects each time.
		cores.Clear();
		movementSystems.Clear();
		weapons.Clear();
		batteries.Clear();
		generators.Clear();

		// Arguments in order: name, id, level, upgrade name, price, upgrade price, weight, health,
		// slots, free slots, five skin prices and team. "11010" gives slot transforms at 0, 1 and
		// 3, and null at 2 and 4.
		cores.Add(Core(prefabs, "Mouz_0", "Mouz", 0, "Mouz_1", 800, 400, 40, 300, "11010", 5, new int[] { 0, 200, 400, -1, -1 }, "Rumble", false));
		// Registered with Resources but deliberately not added to cores.
		Core(prefabs, "Mouz_1", "Mouz", 1, "", 1200, 0, 40, 400, "11010", 5, new int[] { 0, 200, 400, -1, -1 }, "Rumble", false);
		cores.Add(Core(prefabs, "Brick_0", "Brick", 0, "", 1200, 0, 60, 500, "11111", 3, new int[] { 0, 300, -1, -1, -1 }, "", false));
		cores.Add(Core(prefabs, "Titan_0", "Titan", 0, "", 2000, 0, 80, 800, "11111", 5, new int[] { 0, -1, -1, -1, -1 }, "", true));

		movementSystems.Add(Movement(prefabs, "Wheels_0", "Wheels", 300, 10, 12, 150, false));
		movementSystems.Add(Movement(prefabs, "Tracks_0", "Tracks", 600, 20, 8, 250, false));
		movementSystems.Add(Movement(prefabs, "Hover_0", "Hover", 900, 5, 16, 120, true));

		weapons.Add(Weapon(prefabs, "Saw_0", "Saw", 0, "Saw_1", 300, 200, 15, 40, 0, 0, 0, new BotSlotPiece.PiecePositioning[] { FRONTAL }, false));
		Weapon(prefabs, "Saw_1", "Saw", 1, "", 500, 0, 15, 60, 0, 0, 0, new BotSlotPiece.PiecePositioning[] { FRONTAL }, false);
		weapons.Add(Weapon(prefabs, "Flamer_0", "Flamer", 0, "", 400, 0, 10, 0, 10, 0, 0, new BotSlotPiece.PiecePositioning[] { TOP }, false));
		weapons.Add(Weapon(prefabs, "Rocket_0", "Rocket", 0, "", 700, 0, 20, 0, 0, 20000, 6, new BotSlotPiece.PiecePositioning[] { LATERAL }, false));
		weapons.Add(Weapon(prefabs, "Hammer_0", "Hammer", 0, "", 500, 0, 25, 50, 0, 10000, 0, new BotSlotPiece.PiecePositioning[] { TOP, FRONTAL }, false));
		weapons.Add(Weapon(prefabs, "Laser_0", "Laser", 0, "", 900, 0, 10, 70, 0, 0, 0, new BotSlotPiece.PiecePositioning[] { FRONTAL }, true));

		// batteries[0] and batteries[1] are indexed right after each Add, so these Adds must stay
		// in this order and on empty lists.
		batteries.Add(Part<BotBattery>(prefabs, GameConstants.PATH_BATTERIES, "Battery_1", "Battery", 1, "Battery_2", 200, 300, 10));
		batteries[0].capacity = 300;
		batteries.Add(Part<BotBattery>(prefabs, GameConstants.PATH_BATTERIES, "Battery_2", "Battery", 2, "", 450, 0, 12));
		batteries[1].capacity = 500;
		batteries[1].unlockable = true;
		generators.Add(Part<BotEnergyGenerator>(prefabs, GameConstants.PATH_GENERATORS, "Generator_1", "Generator", 1, "Generator_2", 250, 300, 8));
		generators[0].generationFactor = 20;
		generators.Add(Part<BotEnergyGenerator>(prefabs, GameConstants.PATH_GENERATORS, "Generator_2", "Generator", 2, "", 500, 0, 9));
		generators[1].generationFactor = 35;
		generators[1].unlockable = true;

		Texture2D logo = new Texture2D();
		logo.name = "Rumble";
		Resources.Register("TeamLogos/Rumble", logo);
	}

	/// <summary>
	/// The shared base of every part: a Rigidbody plus the common BotComponent fields. Icon and
	/// description IDs come from the lowercased id, so id "Saw" gives "icon_saw" and
	/// "description_saw". The Resources key joins path and name exactly as given, with no separator
	/// added. The team ID starts empty, and Core overwrites it.
	/// </summary>
	static T Part<T>(GameObject prefabs, string path, string name, string id, int level, string upgrade, int price, int upgradePrice, float weight) where T : BotComponent, new()
	{
		GameObject go = SceneTools.Child(prefabs, name);
		go.AddComponent<Rigidbody>();
		T part = go.AddComponent<T>();
		part.id = id;
		part.level = level;
		part.upgradedPieceName = upgrade;
		part.price = price;
		part.upgradePrice = upgradePrice;
		part.weight = weight;
		part.iconID = "icon_" + id.ToLower();
		part.descriptionID = "description_" + id.ToLower();
		part.teamID = string.Empty;
		Resources.Register(path + name, go);
		return part;
	}

	/// <summary>
	/// slots has a '1' for each of the five slot entries the core has.
	/// </summary>
	static BotCore Core(GameObject prefabs, string name, string id, int level, string upgrade, int price, int upgradePrice, float weight, float health, string slots, int freeSlots, int[] skinPrices, string team, bool unlockable)
	{
		BotCore core = Part<BotCore>(prefabs, GameConstants.PATH_CORE, name, id, level, upgrade, price, upgradePrice, weight);
		core.health = health;
		core.freeSlots = freeSlots;
		core.skinPrices = skinPrices;
		// Five skin names, the same count as each core's five skin prices.
		core.skinNames = new string[] { "Factory", "Rust", "Chrome", "Veteran", "Champion" };
		core.teamID = team;
		core.unlockable = unlockable;
		// Only a '1' adds a child "Slot" + i; any other character adds null. The list therefore
		// always has slots.Length entries, and slot i keeps index i.
		for (int i = 0; i < slots.Length; i++)
		{
			core.activePieceSlots.Add(slots[i] == '1' ? SceneTools.Child(core.gameObject, "Slot" + i).transform : null);
		}
		return core;
	}

	static BotMovementSystem Movement(GameObject prefabs, string name, string id, int price, float weight, float topSpeed, float capacity, bool unlockable)
	{
		// Movement parts have level 0, no upgrade and an upgrade price of 0.
		BotMovementSystem movement = Part<BotMovementSystem>(prefabs, GameConstants.PATH_MOVEMENT_SYSTEM, name, id, 0, "", price, 0, weight);
		movement.topSpeed = topSpeed;
		movement.weightCapacity = capacity;
		movement.overweightSpeedValue = 0.5f;
		movement.unlockable = unlockable;
		return movement;
	}

	static BotSlotPiece Weapon(GameObject prefabs, string name, string id, int level, string upgrade, int price, int upgradePrice, float weight, float impact, float continuous, float impulse, int projectiles, BotSlotPiece.PiecePositioning[] positions, bool unlockable)
	{
		BotSlotPiece weapon = Part<BotSlotPiece>(prefabs, GameConstants.PATH_ACTIVE_PIECES, name, id, level, upgrade, price, upgradePrice, weight);
		weapon.impactDamage = impact;
		weapon.continuousDamage = continuous;
		weapon.continuousDamageInterval = 0.5f;
		weapon.impulseForce = impulse;
		weapon.totalProjectiles = projectiles;
		// Derived from the projectile count: Rocket's 6 projectiles give 30, and the others with 0
		// give 0.
		weapon.explosionDamage = projectiles * 5;
		weapon.positions = positions;
		weapon.unlockable = unlockable;
		return weapon;
	}
}
