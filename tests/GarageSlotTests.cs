/*
 * Tests of weapon slots, batteries and generators. Most start with three unfitted weapons and a
 * chosen credit balance, open a slot with OnClickActiveSlot, and fit a weapon by a click, a press
 * and drag, or a touch. They then check selected_active_pieces, the listed weapons, the stats
 * labels and the display bot. That array has five entries, so slots run from 0 to 4.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Weapon slots, fitting and removing weapons, batteries and generators.
/// </summary>
public class GarageSlotTests
{
	const string WEAPONS = "Mouz_0|Wheels_0|Saw_0,Flamer_0,Rocket_0||Battery_1|Generator_1";

	/// <summary>
	/// Widgets whose objects are inactive are skipped, so the result is the labels the open slot
	/// actually shows, in widget order.
	/// </summary>
	static List<string> WeaponList()
	{
		List<string> names = new List<string>();
		foreach (ListWidget widget in TestScene.Garage.weaponWidgets)
		{
			if (widget.gameObject.activeSelf)
			{
				names.Add(widget.labelName.text);
			}
		}
		return names;
	}

	[Fact]
	public void ASlotListsTheWeaponsThatFitItAndAreNotFitted()
	{
		Session session = TestScene.Start(WEAPONS, 0);
		session.Run("send Garage OnClickActiveSlot 0");
		// Saw is left out of slot 0 and Flamer out of slot 3, because each does not fit there.
		Assert.Equal(new string[] { "Flamer", "Rocket" }, WeaponList());
		session.Run("send Garage OnClickActiveSlot 3");
		Assert.Equal(new string[] { "Saw", "Rocket" }, WeaponList());
		session.Run("send Garage OnClickActiveSlot 1");
		session.Run("click Garage/Panel1/WeaponList/Grid/0");
		session.Run("send Garage OnSlotNext");
		// From slot 1, OnSlotNext lands on slot 3, which no longer offers the Saw now fitted in
		// slot 1.
		Assert.Equal(3, TestScene.Garage.current_active_slot);
		Assert.Equal(new string[] { "Rocket" }, WeaponList());
	}

	[Fact]
	public void ALockedSlotIsBoughtOnceAndRefusedWithoutCredits()
	{
		Session session = TestScene.Start(WEAPONS, 600);
		session.Run("send Garage SelectPiece 1");
		session.Run("send Garage OnClickActiveSlot 3");
		// The checks below are keyed to Brick. Paying the $500 asked out of 600 credits leaves
		// 100, the slot is recorded as 1, and its slot symbol becomes fully transparent.
		Assert.Equal("Activate this slot for $500?", TestScene.Label("Popup/Panel/Message"));
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(100, GameKeys.GetPlayerCredits());
		Assert.Equal(1, GameKeys.GetCoreAvailableSlot("Brick", 3));
		Assert.Equal(0f, TestScene.Garage.slotSymbols[3].alpha);

		session.Run("send Garage OnClickActiveSlot 4");
		session.Run("click Popup/Panel/Button1");
		// Slot 4 costs more than the 100 left, so it is refused and stays unavailable.
		Assert.Equal("Not enough credits.", TestScene.Label("Popup/Panel/Message"));
		Assert.Equal(100, GameKeys.GetPlayerCredits());
		Assert.False(TestScene.Garage.selected_core.CheckSlotAvailable(4));
	}

	[Fact]
	public void AWeaponIsFittedByPressOrByDragAndDropOnASlot()
	{
		Session session = TestScene.Start(WEAPONS, 0);
		session.Run("send Garage OnClickActiveSlot 1");
		session.Run("click Garage/Panel1/WeaponList/Grid/0");
		Assert.Equal("Saw_0", TestScene.Garage.selected_active_pieces[1].name);

		session.Run("send Garage OnClickActiveSlot 0");
		// The fitted saw has left the list, so the flamer comes first.
		session.Run("press Garage/Panel1/WeaponList/Grid/0 300 300");
		session.Run("drag Garage/Panel1/WeaponList/Grid/0 30 0");
		Assert.True(TestScene.Garage.draggingIcon.enabled);
		// The drop is judged at the last touch point. Here Flamer lands in slot 0, while the later
		// test drops Saw at the same point and is refused.
		session.Run("touch 100 100");
		session.Run("release Garage/Panel1/WeaponList/Grid/0");
		Assert.Equal("Flamer_0", TestScene.Garage.selected_active_pieces[0].name);
		// Value1 reads 60 with Flamer fitted, against 0 when no weapon is fitted.
		Assert.Equal("60", TestScene.Label("Garage/Stats/Value1"));
		Assert.Equal("icon_flamer", TestScene.Garage.slotIcons[0].spriteName);
		Assert.Contains("Mouz_0/Slot0/Flamer_0: part", session.Run("show World"));
	}

	[Fact]
	public void ADragStartedBeforeTheFingerLandsWaitsForIt()
	{
		Session session = TestScene.Start(WEAPONS, 0);
		session.Run("send Garage OnClickActiveSlot 1");
		// SetDragging is sent from a worker task before any finger is down. The five-second Wait
		// checks that the call returns instead of blocking. The touch then moves the icon to x
		// 200, and untouch fits Saw into the open slot 1.
		Assert.True(Task.Run(() => session.Run("send Garage SetDragging 0")).Wait(5000));
		session.Run("touch 200 100");
		Assert.Equal(200f, TestScene.Garage.draggingIcon.cachedTransform.position.x);
		session.Run("untouch");
		Assert.Equal("Saw_0", TestScene.Garage.selected_active_pieces[1].name);
		Assert.False(TestScene.Garage.draggingIcon.enabled);
	}

	[Fact]
	public void AWeaponDroppedOnASlotItDoesNotFitIsRefused()
	{
		Session session = TestScene.Start(WEAPONS, 0);
		session.Run("send Garage OnClickActiveSlot 1");
		session.Run("press Garage/Panel1/WeaponList/Grid/0 300 300");
		session.Run("drag Garage/Panel1/WeaponList/Grid/0 30 0 100 100");
		session.Run("release Garage/Panel1/WeaponList/Grid/0");
		Assert.Equal("cancel", TestScene.LastSound().name);
		// Comparing with a fresh array of five nulls checks that no slot received a piece.
		Assert.Equal(new BotSlotPiece[5], TestScene.Garage.selected_active_pieces);
		Assert.Equal("0", TestScene.Label("Garage/Stats/Value1"));
	}

	[Fact]
	public void RemovingAWeaponEmptiesItsSlotAndListsItAgain()
	{
		Session session = TestScene.Start(WEAPONS, 0);
		session.Run("send Garage OnClickActiveSlot 1");
		session.Run("click Garage/Panel1/WeaponList/Grid/0");
		// Once Saw is fitted, slot 1 lists nothing more, so neither Flamer nor Rocket fits it.
		// RemovePart frees the slot and Saw is offered again.
		Assert.Empty(WeaponList());
		session.Run("send Garage RemovePart");
		Assert.Null(TestScene.Garage.selected_active_pieces[1]);
		Assert.Equal(new string[] { "Saw" }, WeaponList());
		Assert.DoesNotContain("Saw_0", session.Run("show World"));
	}

	[Fact]
	public void ASpareBatteryAndGeneratorAreSwappedIn()
	{
		Session session = TestScene.Start("Mouz_0|Wheels_0|Saw_0||Battery_1,Battery_2|Generator_1,Generator_2", 0);
		session.Run("send Garage OnClickBattery");
		Assert.Same(TestScene.Garage.batteryWidgets[0].gameObject, UICamera.selectedObject);
		// The first battery widget offers the spare Battery_2 while Battery_1 is fitted. Picking
		// it swaps the two, so the widget then offers Battery_1.
		Assert.Equal("Battery_2", TestScene.Garage.batteryWidgets[0].prefabName);
		session.Run("click Garage/Panel2/BatteryList/Grid/0");
		Assert.Equal("Battery_2", TestScene.Garage.selected_battery.name);
		Assert.Equal("500", TestScene.Label("Garage/Stats/Value3"));
		Assert.Equal("Battery_1", TestScene.Garage.batteryWidgets[0].prefabName);
		// With Battery_2 fitted the stats label shows 500 and the level slider reads 0.4.
		Assert.Equal(0.4f, TestScene.Garage.batteryLevelSlider.value);

		session.Run("send Garage OnClickEngine");
		session.Run("click Garage/Panel2/GeneratorList/Grid/0");
		Assert.Equal("Generator_2", TestScene.Garage.selected_generator.name);
		Assert.Equal("35", TestScene.Label("Garage/Stats/Value4"));
		Assert.Equal("Generator_1", TestScene.Garage.engineWidgets[0].prefabName);
	}
}
