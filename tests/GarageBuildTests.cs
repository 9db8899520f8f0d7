/*
 * Each test starts the garage scene on a PlayerPrefs file of its own, drives it with Session.Run
 * commands such as send, click, type, wait and show, and checks labels, Garage fields, credits,
 * the inventory read through GameKeys and the saved bot strings. Saved strings separate groups
 * with '|' and copies within a group with ','. Session.Quit followed by a new Session on the same
 * file acts as a restart.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Browsing parts, equipping or buying them, naming the bot, saving it.
/// </summary>
public class GarageBuildTests
{
	[Fact]
	public void BrowsingSkipsLockedCoresShowsEachPartsOwnWeightAndWrapsPastTheEnd()
	{
		Session session = TestScene.Start();
		session.Run("send Garage OnActivated");
		session.Run("send Garage OnNextPiece");
		Assert.Equal("BRICK", TestScene.Label("Garage/Panel0/PieceName"));
		Assert.Equal("60", TestScene.Label("Garage/Panel0/CoreStats/Value2"));
		// Titan is unlockable and not unlocked, so the list wraps back to Mouz.
		session.Run("send Garage OnNextPiece");
		Assert.Equal("MOUZ", TestScene.Label("Garage/Panel0/PieceName"));

		session.Run("send Garage SetSelectionType 2");
		session.Run("send Garage OnNextPiece");
		Assert.Equal("FLAMER", TestScene.Label("Garage/Panel1/WeaponName"));
		Assert.Equal("10", TestScene.Label("Garage/Panel1/WeaponStats/Value1"));
		// The weapon list has two entries. A step forward from index 1 wraps to 0, and
		// OnPreviousPiece from 0 wraps back to 1. The send itself replies with an empty string.
		Assert.Equal("", session.Run("send Garage OnNextPiece"));
		Assert.Equal(0, TestScene.Garage.current_inventory_selection);
		session.Run("send Garage OnPreviousPiece");
		Assert.Equal(1, TestScene.Garage.current_inventory_selection);
		// The shown weapon is previewed on the display bot in Slot0 without being equipped.
		Assert.Contains("Slot0/Flamer_0", session.Run("show World"));

		// Leaving the weapons ends the preview: Flamer was never equipped.
		session.Run("send Garage SetSelectionType 0");
		Assert.DoesNotContain("Flamer_0", session.Run("show World"));
		// Once the panel tweens end, the weapons panel is hidden.
		session.Run("wait 2");
		Assert.DoesNotContain("Garage/Panel1", session.Run("show Garage"));
		session.Run("send Garage SaveChanges");
		// Saving afterwards writes slot 0's bot without the previewed Flamer.
		Assert.DoesNotContain("Flamer_0", PlayerPrefs.GetString(GameKeys.SAVED_BATTLEBOTS[0]));
	}

	[Fact]
	public void BuyingChargesTheQuotedPriceAndTooFewCreditsLeadToTheOffer()
	{
		Session session = TestScene.Start();
		session.Run("send Garage OnActivated");
		session.Run("send Garage OnStoreNext");
		session.Run("send Garage EquipPart");
		// A fresh file starts with 1500 credits, so the quoted $1200 leaves 300. Brick_0 then
		// joins Mouz_0 in the first inventory group and becomes the selected core.
		Assert.Equal("Buy BRICK for $1200?", TestScene.Label("Popup/Panel/Message"));
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.StartsWith("Mouz_0,Brick_0|", GameKeys.GetPlayerBotInventory());
		Assert.Equal("Brick_0", TestScene.Garage.selected_core.name);
		Assert.Equal("confirm", TestScene.LastSound().name);

		session.Run("send Garage SetSelectionType 1");
		session.Run("send Garage OnNextPiece");
		session.Run("send Garage EquipPart");
		session.Run("click Popup/Panel/Button1");
		// With 300 credits left the second purchase is refused and credits and inventory stay as
		// they were. The popup's second button then opens the currency offer.
		Assert.Equal("Not enough credits.", TestScene.Label("Popup/Panel/Message"));
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.StartsWith("Mouz_0,Brick_0|Wheels_0|", GameKeys.GetPlayerBotInventory());
		session.Run("click Popup/Panel/Button2");
		Assert.NotNull(GameObject.Find("CurrencyOffer/Panel"));
	}

	[Fact]
	public void ANewNameShowsAndSurvivesARestart()
	{
		string prefs = TestScene.NewPrefsFile();
		Session session = new Session(prefs);
		session.Run("send Garage ChangeName");
		// The name contains '|', the character that separates fields in the saved strings, and it
		// still comes back whole from the file after a restart.
		session.Run("type Iron | Maiden");
		Assert.Equal("Iron | Maiden", TestScene.Label("Garage/Name"));
		session.Quit();

		new Session(prefs);
		Assert.Equal("Iron | Maiden", TestScene.Label("Garage/Name"));
	}

	[Fact]
	public void ASavedBotGoesToTheSelectedSlotAndComesBackWithItsParts()
	{
		string prefs = TestScene.NewPrefsFile();
		PlayerPrefs.path = prefs;
		// The selected bot index is written to the file before the session starts. The fitted Saw
		// is then saved in bot 1's weapon field as ',Saw_0,,,', and bot 0's key stays empty.
		PlayerPrefs.SetInt(GameKeys.SelectedBattlebotKey, 1);
		PlayerPrefs.Save();
		Session session = new Session(prefs);
		session.Run("send Garage OnClickActiveSlot 1");
		session.Run("click Garage/Panel1/WeaponList/Grid/0");
		session.Run("send Garage SaveChanges");
		Assert.Contains("|,Saw_0,,,|", PlayerPrefs.GetString(GameKeys.SAVED_BATTLEBOTS[1]));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(GameKeys.SAVED_BATTLEBOTS[0]));
		Assert.Contains("Mouz_0/Slot1/Saw_0: part", session.Run("show World"));
		session.Quit();

		session = new Session(prefs);
		Assert.Contains("Mouz_0/Slot1/Saw_0: part", session.Run("show World"));
	}
}
