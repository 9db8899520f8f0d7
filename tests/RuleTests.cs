using UnityEngine;
using Xunit;

/// <summary>
/// The rules under the jobs: saved keys, the saved bot format and the part inventory.
/// </summary>
public class RuleTests
{
	[Fact]
	public void CreditsAreAddedOrOverwrittenAndTheOpenLabelsFollow()
	{
		TestScene.Start();
		Assert.Equal("1500", TestScene.Label("Garage/Credits"));
		GameKeys.SetPlayerCredits(200, false);
		Assert.Equal(GameConstants.InitialPlayerCredits + 200, GameKeys.GetPlayerCredits());
		GameKeys.SetPlayerCredits(300, true);
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.Equal("300", TestScene.Label("Garage/Credits"));
	}

	[Fact]
	public void ABotIsSavedInTheSelectedSlotAndLoadsBackAsSaved()
	{
		TestScene.StartBare();
		PlayerPrefs.SetInt(GameKeys.SelectedBattlebotKey, 1);
		BattlebotUtils.BotInformation bot = new BattlebotUtils.BotInformation();
		bot.Name = "Rex | the, 3rd";
		bot.Core = "Mouz_0";
		bot.MovementSystem = "3Wheels_0";
		bot.ActivePieces = new string[] { null, "Saw_0", null, "Saw_0", null };
		bot.PassivePieces = new string[5];
		bot.Armors = new string[0];
		bot.Battery = "Battery_1";
		bot.Skin = 2;
		GameKeys.SaveBattlebot(BattlebotUtils.BattlebotToString(bot), GameKeys.GetSelectedBattlebot());

		BattlebotUtils.BotInformation selected = GameKeys.LoadSelectedBattlebot();
		Assert.Equal("Rex | the, 3rd", selected.Name);
		Assert.Equal(bot.ActivePieces, selected.ActivePieces);
		Assert.Equal(5, selected.PassivePieces.Length);
		Assert.Empty(selected.Armors);
		Assert.Null(selected.Generator);
		Assert.Equal(2, selected.Skin);
		// Only the selected-bot path renames the old wheels.
		Assert.Equal("4Wheels_Foxic_0", selected.MovementSystem);
		Assert.Equal("3Wheels_0", GameKeys.LoadBattlebot(1).MovementSystem);
		Assert.Equal(string.Empty, PlayerPrefs.GetString(GameKeys.SAVED_BATTLEBOTS[0]));
	}

	[Fact]
	public void NothingSavedGivesAUsableStarterBot()
	{
		TestScene.StartBare();
		BattlebotUtils.BotInformation bot = GameKeys.LoadSelectedBattlebot();
		Assert.Equal(string.Empty, bot.Name);
		Assert.Equal("Mouz_0", bot.Core);
		Assert.Equal("Wheels_0", bot.MovementSystem);
		Assert.Equal(5, bot.ActivePieces.Length);
		Assert.NotNull(bot.PassivePieces);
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
		Assert.Equal(1, BattlebotUtils.CheckInBotInventory("Saw_0", BattlebotUtils.BotPartType.active_piece, bot));
		Assert.Equal(1, BattlebotUtils.CheckInBotInventory("Battery_1", BattlebotUtils.BotPartType.battery, bot));

		BattlebotUtils.RemoveFromBotInventory("Battery_1", BattlebotUtils.BotPartType.battery);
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
		GameKeys.SetTutorialEnabled("garage", false);
		Assert.False(GameKeys.GetTutorialEnabled("garage"));

		GameKeys.InitPlayerSession();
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
