using System;
using System.Collections.Generic;

/// <summary>
/// Part types, the saved form of a bot, and the player's inventory of parts. The inventory is kept
/// in step with GameKeys.GetPlayerBotInventory and saved on every change.
/// </summary>
public class BattlebotUtils
{
	public enum BotPartType
	{
		core,
		movement,
		active_piece,
		passive_piece,
		battery,
		generator,
		armor
	}

	public class BotInformation
	{
		public string Name;
		public string Core;
		public string MovementSystem;
		public string[] ActivePieces;
		public string[] PassivePieces;
		public string[] Armors;
		public string Battery;
		public string Generator;
		public int Skin;
	}

	/// <summary>
	/// Prefab names of the parts the player owns, one entry per copy.
	/// </summary>
	public class BotInventory
	{
		public List<string> Core = new List<string>();
		public List<string> MovementSystem = new List<string>();
		public List<string> ActivePieces = new List<string>();
		public List<string> PassivePieces = new List<string>();
		public List<string> Battery = new List<string>();
		public List<string> Generator = new List<string>();
	}

	// Saved forms: fields apart with '|', names in a list apart with ','.
	const char FIELD_SEPARATOR = '|';
	const char NAME_SEPARATOR = ',';

	static BotInventory s_inventory;
	static string s_savedInventory;

	/// <summary>
	/// Read again whenever the saved inventory has changed.
	/// </summary>
	public static BotInventory CurrentBotInventory
	{
		get
		{
			string saved = GameKeys.GetPlayerBotInventory();
			if (saved != s_savedInventory)
			{
				s_inventory = ParseInventory(saved);
				s_savedInventory = saved;
			}
			return s_inventory;
		}
	}

	public static void AddToBotInventory(string partName, BotPartType type)
	{
		BotInventory inventory = CurrentBotInventory;
		PartList(inventory, type).Add(partName);
		SaveInventory(inventory);
	}

	/// <summary>
	/// Removes one copy.
	/// </summary>
	public static void RemoveFromBotInventory(string partName, BotPartType type)
	{
		BotInventory inventory = CurrentBotInventory;
		PartList(inventory, type).Remove(partName);
		SaveInventory(inventory);
	}

	/// <summary>
	/// Copies owned, less the weapons and passive pieces of that name already fitted on bot.
	/// </summary>
	public static int CheckInBotInventory(string partName, BotPartType type, BotInformation bot)
	{
		int count = CountName(PartList(CurrentBotInventory, type), partName);
		if (type == BotPartType.active_piece)
		{
			count -= CountName(bot.ActivePieces, partName);
		}
		else if (type == BotPartType.passive_piece)
		{
			count -= CountName(bot.PassivePieces, partName);
		}
		return count;
	}

	static int CountName(IList<string> names, string partName)
	{
		int count = 0;
		for (int i = 0; i < names.Count; i++)
		{
			if (names[i] == partName)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Core, movement system, battery, generator, skin, weapons, passive pieces, armors and name.
	/// Piece lists keep an entry per slot, empty for an empty slot. The name goes last, so it may
	/// hold any character.
	/// </summary>
	public static string BattlebotToString(BotInformation bot)
	{
		return string.Join(FIELD_SEPARATOR.ToString(), new string[] {
			bot.Core, bot.MovementSystem, bot.Battery, bot.Generator, bot.Skin.ToString(),
			string.Join(NAME_SEPARATOR.ToString(), bot.ActivePieces),
			string.Join(NAME_SEPARATOR.ToString(), bot.PassivePieces),
			string.Join(NAME_SEPARATOR.ToString(), bot.Armors),
			bot.Name });
	}

	/// <summary>
	/// An empty string (nothing saved yet) gives the starter bot: no name, the first core and
	/// movement system of the starting inventory, empty slots, and no battery or generator, so
	/// the garage fits the first ones owned.
	/// </summary>
	public static BotInformation LoadBattlebot(string battlebot)
	{
		BotInformation bot = new BotInformation();
		if (string.IsNullOrEmpty(battlebot))
		{
			BotInventory starter = ParseInventory(GameConstants.STARTING_INVENTORY);
			bot.Name = string.Empty;
			bot.Core = starter.Core[0];
			bot.MovementSystem = starter.MovementSystem[0];
			bot.ActivePieces = new string[5];
			bot.PassivePieces = new string[5];
			bot.Armors = new string[0];
			return bot;
		}
		string[] fields = battlebot.Split(new char[] { FIELD_SEPARATOR }, 9);
		bot.Core = fields[0];
		bot.MovementSystem = fields[1];
		bot.Battery = NullIfEmpty(fields[2]);
		bot.Generator = NullIfEmpty(fields[3]);
		bot.Skin = int.Parse(fields[4]);
		bot.ActivePieces = SlotList(fields[5]);
		bot.PassivePieces = SlotList(fields[6]);
		bot.Armors = SlotList(fields[7]);
		bot.Name = fields[8];
		return bot;
	}

	static string[] SlotList(string text)
	{
		if (text.Length == 0)
		{
			return new string[0];
		}
		string[] names = text.Split(NAME_SEPARATOR);
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = NullIfEmpty(names[i]);
		}
		return names;
	}

	static string NullIfEmpty(string text)
	{
		return text.Length == 0 ? null : text;
	}

	/// <summary>
	/// The inventory's lists in BotPartType order, from core to generator.
	/// </summary>
	static BotInventory ParseInventory(string text)
	{
		BotInventory inventory = new BotInventory();
		string[] lists = text.Split(FIELD_SEPARATOR);
		for (int i = 0; i < lists.Length && i <= (int)BotPartType.generator; i++)
		{
			PartList(inventory, (BotPartType)i).AddRange(lists[i].Split(new char[] { NAME_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries));
		}
		return inventory;
	}

	static void SaveInventory(BotInventory inventory)
	{
		string[] lists = new string[(int)BotPartType.generator + 1];
		for (int i = 0; i < lists.Length; i++)
		{
			lists[i] = string.Join(NAME_SEPARATOR.ToString(), PartList(inventory, (BotPartType)i));
		}
		s_savedInventory = string.Join(FIELD_SEPARATOR.ToString(), lists);
		GameKeys.SetPlayerBotInventory(s_savedInventory);
	}

	static List<string> PartList(BotInventory inventory, BotPartType type)
	{
		switch (type)
		{
			case BotPartType.core:
				return inventory.Core;
			case BotPartType.movement:
				return inventory.MovementSystem;
			case BotPartType.active_piece:
				return inventory.ActivePieces;
			case BotPartType.passive_piece:
				return inventory.PassivePieces;
			case BotPartType.battery:
				return inventory.Battery;
			case BotPartType.generator:
				return inventory.Generator;
		}
		// Armor is not kept in the inventory.
		return new List<string>();
	}
}
