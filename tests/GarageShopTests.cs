/*
 * Each shop test opens a panel with SetPanel, picks a shop entry and buys it through BuyShop and
 * the popup's first button. It then checks the credits, the saved inventory string and the
 * garage's part and widget lists.
 */
using Xunit;

/// <summary>
/// The parts shop.
/// </summary>
public class GarageShopTests
{
	[Fact]
	public void BuyingAtOnceInTheEngineShopAddsTheFirstBatteryAsABattery()
	{
		Session session = TestScene.Start();
		session.Run("send Garage SetPanel 2");
		Assert.Equal("BATTERY", TestScene.Label("Garage/Panel2/EngineName"));
		Assert.Equal("300", TestScene.Label("Garage/Panel2/EngineStats/Value0"));
		session.Run("send Garage BuyShop");
		Assert.Equal("Buy BATTERY for $200?", TestScene.Label("Popup/Panel/Message"));
		// The battery costs $200 of the starting 1500, leaving 1300. A second Battery_1 copy is
		// appended to the battery group, while the generator group keeps a single entry.
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(1300, GameKeys.GetPlayerCredits());
		Assert.Equal("Mouz_0|Wheels_0|Saw_0,Flamer_0||Battery_1,Battery_1|Generator_1", GameKeys.GetPlayerBotInventory());
		Assert.Equal(2, TestScene.Garage.inventory_batteries.Count);
		Assert.Single(TestScene.Garage.inventory_generators);
		Assert.Equal("Battery_1", TestScene.Garage.batteryWidgets[0].prefabName);
		Assert.Equal("confirm", TestScene.LastSound().name);

		// The trial lists no level-2 battery or generator; a pressed battery leaves generator 0 unselected.
		Assert.Equal(2, TestScene.Garage.shopEngineWidgets.Count);
		session.Run("click Garage/Panel2/Shop/Grid/0");
		ListWidget generator = TestScene.Garage.shopEngineWidgets[1];
		Assert.Equal("Generator_1", generator.prefabName);
		// After the battery entry is clicked, the generator widget's pressed background shows a
		// colour other than its pressed colour.
		Assert.NotEqual(generator.colorBackgroundPressed, generator.backgroundPressed.color);
	}

	[Fact]
	public void APressedWeaponIsShownAndBoughtAndTooFewCreditsBuyNothing()
	{
		Session session = TestScene.Start("Mouz_0|Wheels_0|Saw_0||Battery_1|Generator_1", 1000);
		session.Run("send Garage SetPanel 1");
		Assert.Equal("FLAMER", TestScene.Label("Garage/Panel1/WeaponName"));
		session.Run("click Garage/Panel1/Shop/Grid/2");
		Assert.Equal("ROCKET", TestScene.Label("Garage/Panel1/WeaponName"));
		session.Run("send Garage BuyShop");
		// Rocket costs 700 here: the 1000 credits fall to 300, and Rocket_0 follows Saw_0 in the
		// weapon group and in the part and widget lists.
		session.Run("click Popup/Panel/Button1");
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.Contains("|Saw_0,Rocket_0|", GameKeys.GetPlayerBotInventory());
		Assert.Equal("Rocket_0", TestScene.Garage.inventory_active_pieces[1].name);
		Assert.Equal("Rocket_0", TestScene.Garage.weaponWidgets[1].prefabName);

		session.Run("click Garage/Panel1/Shop/Grid/1");
		session.Run("send Garage BuyShop");
		// The entry at index 1 costs more than the 300 left, so BuyShop shows the refusal without
		// a confirmation click and nothing is added.
		Assert.Equal("Not enough credits.", TestScene.Label("Popup/Panel/Message"));
		Assert.Equal(300, GameKeys.GetPlayerCredits());
		Assert.Equal(2, TestScene.Garage.inventory_active_pieces.Count);
	}
}
