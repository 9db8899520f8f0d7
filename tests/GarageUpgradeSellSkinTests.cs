/*
 * Each test confirms or refuses an upgrade, sale or skin purchase through the popup's first
 * button. It then checks credits, the saved inventory string, the selected core and the skin keys
 * kept by GameKeys.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Upgrading parts (with the trial check), selling them, and the core's skins.
/// </summary>
public class GarageUpgradeSellSkinTests
{
	[Fact]
	public void ALevelZeroCoreIsUpgradedAndSavedAndALevelOnePartIsRefusedByTheTrial()
	{
		string prefs = TestScene.NewPrefsFile();
		Session session = new Session(prefs);
		// A fresh file starts with Mouz_0 and 1500 credits. The $400 upgrade leaves 1100, replaces
		// Mouz_0 with Mouz_1, and unlocks Mouz skin 1, which a second popup announces.
		session.Run("send Garage CheckUpgrade");
		Assert.Equal("Upgrade MOUZ for $400?", TestScene.Label("Popup/Panel/Message"));
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(1100, GameKeys.GetPlayerCredits());
		Assert.StartsWith("Mouz_1|", GameKeys.GetPlayerBotInventory());
		Assert.Equal("Mouz_1", TestScene.Garage.selected_core.name);
		Assert.Equal("New skin unlocked for MOUZ!", TestScene.Label("Popup/Panel/Message"));
		Assert.True(GameKeys.CheckUnlockedSkin("Mouz", 1));

		session.Run("click Popup/Panel/Button1");
		session.Run("send Garage OnSelectBattery");
		// Battery_1 is already level 1, so the trial refuses its upgrade after confirmation, and
		// credits and inventory stay unchanged.
		session.Run("send Garage CheckUpgrade");
		session.Run("click Popup/Panel/Button1");
		Assert.Equal("Parts at level 1 or more can be upgraded in the full version only.", TestScene.Label("Popup/Panel/Message"));
		Assert.Equal(1100, GameKeys.GetPlayerCredits());
		Assert.Equal("Mouz_1|Wheels_0|Saw_0,Flamer_0||Battery_1|Generator_1", GameKeys.GetPlayerBotInventory());
		session.Quit();

		// The skin was kept under the core's id, so the next start does not hand it out again.
		session = new Session(prefs);
		Assert.Equal("Mouz_1", TestScene.Garage.selected_core.name);
		Assert.Null(GameObject.Find("Popup/Panel"));
	}

	[Fact]
	public void SellingPaysForOneCopyKeepsTheOtherFittedAndTheLastWeaponStays()
	{
		// The first Battery_1 is fitted; the other copy is not next to it.
		Session session = TestScene.Start("Mouz_0|Wheels_0|Saw_0||Battery_1,Battery_2,Battery_1|Generator_1", 0);
		session.Run("send Garage OnClickBattery");
		session.Run("send Garage SellPart");
		// The sale pays $100 and removes only the first Battery_1. The group becomes
		// Battery_2,Battery_1, two batteries remain, and the fitted one is still Battery_1.
		Assert.Equal("Sell Battery-1 for $100?", TestScene.Label("Popup/Panel/Message"));
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(100, GameKeys.GetPlayerCredits());
		Assert.Contains("|Battery_2,Battery_1|", GameKeys.GetPlayerBotInventory());
		Assert.Equal(2, TestScene.Garage.inventory_batteries.Count);
		Assert.Equal("Battery_1", TestScene.Garage.selected_battery.name);

		session.Run("send Garage SetSelectionType 2");
		session.Run("send Garage SellPart");
		session.Run("click Popup/Panel/Button1");
		// Saw is the only weapon owned, so its sale is refused after confirmation and credits stay
		// at 100.
		Assert.Equal("You cannot sell your last weapon.", TestScene.Label("Popup/Panel/Message"));
		Assert.Contains("|Saw_0|", GameKeys.GetPlayerBotInventory());
		Assert.Equal(100, GameKeys.GetPlayerCredits());
	}

	[Fact]
	public void SkinsCycleAreBoughtOrLockedAndVictoriesUnlockThem()
	{
		Session session = TestScene.Start();
		GameKeys.UnlockSkin("Mouz", 1);
		session.Run("send Garage OnNextSkin");
		// Skin 1 was unlocked beforehand, so stepping onto it stores it as the core's skin and
		// hides the buy button.
		Assert.Equal(1, TestScene.Garage.selected_core.skin);
		Assert.Equal(1, GameKeys.GetCoreSkin("Mouz"));
		Assert.False(TestScene.Garage.buttonBuySkin.activeSelf);

		session.Run("send Garage OnNextSkin");
		Assert.Equal("Buy", TestScene.Label("Garage/Panel0/BuySkin/Label"));
		session.Run("send Garage BuySkin");
		Assert.Equal("Buy Skin for $400?", TestScene.Label("Popup/Panel/Message"));
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(1100, GameKeys.GetPlayerCredits());
		// Skin 2 is bought for 400 of the 1500 credits and stored. Skin 3 then shows Locked and is
		// not stored. Two more steps pass skin 4 and wrap to skin 0.
		Assert.Equal(2, GameKeys.GetCoreSkin("Mouz"));

		session.Run("send Garage OnNextSkin");
		Assert.Equal("Locked", TestScene.Label("Garage/Panel0/BuySkin/Label"));
		Assert.Equal(2, GameKeys.GetCoreSkin("Mouz"));
		session.Run("send Garage OnNextSkin");
		session.Run("send Garage OnNextSkin");
		Assert.Equal(0, TestScene.Garage.selected_core.skin);

		for (int i = 0; i < 10; i++)
		{
			GameKeys.SetCoreVictory("Mouz");
		}
		session.Run("send Garage CheckCoreVictories");
		// Victories accumulate: 10 unlock skin 3 but not skin 4, and 20 more, 30 in all, unlock
		// skin 4.
		Assert.True(GameKeys.CheckUnlockedSkin("Mouz", 3));
		Assert.False(GameKeys.CheckUnlockedSkin("Mouz", 4));
		for (int i = 0; i < 20; i++)
		{
			GameKeys.SetCoreVictory("Mouz");
		}
		session.Run("send Garage CheckCoreVictories");
		Assert.True(GameKeys.CheckUnlockedSkin("Mouz", 4));
	}
}
