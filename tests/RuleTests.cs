/*
 * Tests that call GameKeys, BattlebotUtils and ControllerPacket directly, mostly on a bare engine
 * with a fresh PlayerPrefs file. They check the values read back, the saved inventory string or
 * the open credits label.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the garage rests on: saved keys, the saved bot format and the part inventory.
/// </summary>
public class RuleTests
{
	[Fact]
	public void CreditsAreAddedOrOverwrittenAndTheOpenLabelsFollow()
	{
		TestScene.Start();
		Assert.Equal("1500", TestScene.Label("Garage/Credits"));
		GameKeys.SetPlayerCredits(200, false);
		// false adds to the balance (1500 + 200) while true replaces it, and the open credits
		// label follows the overwrite.
		Assert.Equal(GameConstants.InitialPlayerCredits + 200, GameKeys.GetPlayerCredits());
		GameKeys.SetPlayerCredits(300, true);
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.Equal("300", TestScene.Label("Garage/Credits"));
	}

	[Fact]
	public void OnlyTheSelectedBotPathRenamesTheOldWheels()
	{
		TestScene.StartBare();
		GameKeys.SaveBattlebot("Mouz_0|3Wheels_0|||0|,,,,|||Rex", 0);
		// The bot is saved with a 3Wheels_0 entry. It comes back as 4Wheels_Foxic_0 only through
		// LoadSelectedBattlebot, while LoadBattlebot(0) returns the stored name.
		Assert.Equal("4Wheels_Foxic_0", GameKeys.LoadSelectedBattlebot().MovementSystem);
		Assert.Equal("3Wheels_0", GameKeys.LoadBattlebot(0).MovementSystem);
	}

	[Fact]
	public void InventoryCopiesAreAddedRemovedAndSavedAndFittedWeaponsAreNotCounted()
	{
		TestScene.StartBare();
		BattlebotUtils.BotInformation bot = GameKeys.LoadSelectedBattlebot();
		Assert.Equal(1, BattlebotUtils.CheckInBotInventory("Saw_0", BattlebotUtils.BotPartType.active_piece, bot));
		BattlebotUtils.AddToBotInventory("Saw_0", BattlebotUtils.BotPartType.active_piece);
		BattlebotUtils.AddToBotInventory("Battery_2", BattlebotUtils.BotPartType.battery);
		bot.ActivePieces[1] = "Saw_0";
		// A second Saw_0 copy is owned, but one copy is fitted in slot 1, so the count stays 1
		// because fitted copies are not counted.
		Assert.Equal(1, BattlebotUtils.CheckInBotInventory("Saw_0", BattlebotUtils.BotPartType.active_piece, bot));
		Assert.Equal(1, BattlebotUtils.CheckInBotInventory("Battery_1", BattlebotUtils.BotPartType.battery, bot));

		BattlebotUtils.RemoveFromBotInventory("Battery_1", BattlebotUtils.BotPartType.battery);
		// The added Saw_0 is appended to the weapon group. Removing Battery_1 leaves Battery_2
		// alone in both the saved string and CurrentBotInventory.
		Assert.Equal("Mouz_0|Wheels_0|Saw_0,Flamer_0,Saw_0||Battery_2|Generator_1", GameKeys.GetPlayerBotInventory());
		Assert.Equal(new string[] { "Battery_2" }, BattlebotUtils.CurrentBotInventory.Battery.ToArray());
	}

	[Fact]
	public void PlayedTournamentsAreKeptInOrderAndCountedForTheDay()
	{
		TestScene.StartBare();
		GameKeys.SetPlayedTournment(7);
		GameKeys.SetPlayedTournment(3);
		Assert.Equal(7, GameKeys.GetPlayedTournment(0));
		Assert.Equal(3, GameKeys.GetPlayedTournment(1));
		// Reading past the recorded entries gives -1. Resetting today's count leaves the total at
		// 2.
		Assert.Equal(-1, GameKeys.GetPlayedTournment(2));
		Assert.Equal(2, GameKeys.GetPlayedTournmentsCount());
		Assert.Equal(2, GameKeys.GetTodayPlayedTournmentCount());
		GameKeys.ResetTodayPlayerdTournmentCount();
		Assert.Equal(0, GameKeys.GetTodayPlayedTournmentCount());
		Assert.Equal(2, GameKeys.GetPlayedTournmentsCount());
	}

	[Fact]
	public void SettingsDefaultsFollowTheirRules()
	{
		TestScene.StartBare();
		Assert.Equal(GameSettings.QualitySetting.high, GameKeys.GetQualityEffects());
		Assert.True(GameKeys.GetTutorialEnabled("garage"));

		GameKeys.InitPlayerSession();
		// On a fresh file the first InitPlayerSession leaves the pointer joystick on and the
		// second turns it off.
		Assert.True(GameKeys.GetPointerJoystick());
		GameKeys.InitPlayerSession();
		Assert.False(GameKeys.GetPointerJoystick());
	}

	[Fact]
	public void ACopiedPacketIsIndependentOfItsSource()
	{
		ControllerPacket packet = new ControllerPacket();
		packet.leftStickX = 0.5f;
		ControllerPacket copy = packet.Copy();
		packet.leftStickX = -1f;
		packet.butA = true;
		Assert.Equal(0.5f, copy.leftStickX);
		Assert.False(copy.butA);
	}
}
