/*
 * Builds the whole garage screen in code and returns the roots that Session keeps. Build first
 * registers the part prefabs under an inactive Prefabs root, because BuildGarage copies
 * PartPrefabs' lists into the garage's store lists. It then creates the World, UI Root and
 * Managers roots inactive and fills each one. Components are linked through public fields, or
 * through SceneTools.Set for private fields. Only after every builder has run are the three roots
 * activated, and the ladder row and reward counter are then driven as the game would drive them.
 * The returned array puts the UI root first, because Session looks for the UICamera under
 * m_roots[0].
 */
using UnityEngine;

/// <summary>
/// The scene in code: the garage with every reference it uses, the colour picker, the popup,
/// textbox and currency offer panels, the managers, a hover strip, a ladder row and a reward
/// counter. Objects are wired while their roots are inactive, then woken, as a scene loads.
/// </summary>
public static class GarageScene
{
	/// <summary>
	/// The Crusher BotInformationPrefab, created under the inactive Prefabs root and handed to the
	/// ladder row in Build.
	/// </summary>
	public static BotInformationPrefab ladderBot;

	/// <summary>
	/// Returns the roots that the screen shows.
	/// </summary>
	public static GameObject[] Build()
	{
		// Gives SceneTools.UI_LAYER (8) the name "2D UI" before any object is put on that layer.
		LayerMask.SetLayerName(SceneTools.UI_LAYER, "2D UI");
		GameObject prefabs = Root("Prefabs");
		// Register clears and refills PartPrefabs' static lists, so it has to run before
		// BuildGarage copies those lists into the store.
		PartPrefabs.Register(prefabs);
		ladderBot = SceneTools.Add<BotInformationPrefab>(prefabs, "Crusher");

		GameObject world = Root("World");
		GameObject ui = Root("UI Root");
		// SceneTools.Child copies the parent's layer to each new child, so setting the layer here,
		// before any child exists, puts every object built under UI Root on layer 8.
		ui.layer = SceneTools.UI_LAYER;
		GameObject managers = Root("Managers");

		GameObject cameraObject = SceneTools.Child(ui, "Camera", new Vector3(0, 0, -100));
		cameraObject.AddComponent<Camera>();
		UICamera uiCamera = cameraObject.AddComponent<UICamera>();
		// A one-bit mask, 1 << 8 = 256, so the UI camera takes events only from objects on
		// UI_LAYER.
		uiCamera.eventReceiverMask = 1 << SceneTools.UI_LAYER;

		Garage garage = BuildGarage(ui, world, prefabs, uiCamera);
		// The "Credits" label is made as a child of the garage object and given to
		// CreditsLabelManager as its only label.
		BuildManagers(managers, world, SceneTools.Label(garage.gameObject, "Credits"));
		BuildPanels(ui);
		BuildColorPicker(ui, garage, prefabs);
		BuildHoverStrip(ui);
		LadderBotUI ladder = BuildLadder(ui);
		LabelRewardCounter reward = SceneTools.Add<LabelRewardCounter>(ui, "Reward");
		reward.gameObject.AddComponent<UILabel>();
		SceneTools.Set(reward, "m_stepSound", Clip("step"));

		// The roots are woken only after every builder above has finished wiring, in the order
		// world, managers, UI.
		world.SetActive(true);
		managers.SetActive(true);
		ui.SetActive(true);

		// What the game's ladder and results screens would call.
		LadderManager.PlayerLadderPosition = 5;
		// The ladder position is set first, and the row is filled only after the UI root is
		// active.
		ladder.Setup(3, "Ana", "Crusher", 1200, ladderBot);
		// The callback is empty because nothing follows the count in this scene.
		reward.Count(0, 150, 50, 0.5f, delegate
		{
		});
		// The UI root must stay at index 0: Session.Command takes UICamera.current from
		// m_roots[0], and show with no path walks both roots in this order.
		return new GameObject[] { ui, world };
	}

	/// <summary>
	/// Each root starts inactive, so components added anywhere beneath it stay asleep until Build
	/// activates the root.
	/// </summary>
	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// An empty AudioClip whose only set field is its name.
	/// </summary>
	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Wires the Garage component. Its store lists come from PartPrefabs, and the display object
	/// and four cameras sit under World. It also gets stat labels and bars, three tweened panels
	/// (Panel0 main, Panel1 weapons, Panel2 engines), five weapon slots, a dragging icon, and two
	/// list-entry prefabs. Array sizes are fixed here: 7 bot attributes, 3 core, 4 weapon and 2
	/// engine attributes, and 5 slots.
	/// </summary>
	static Garage BuildGarage(GameObject ui, GameObject world, GameObject prefabs, UICamera uiCamera)
	{
		GameObject go = SceneTools.Child(ui, "Garage");
		Garage garage = go.AddComponent<Garage>();
		garage.store_cores.AddRange(PartPrefabs.cores);
		garage.store_movement_systems.AddRange(PartPrefabs.movementSystems);
		garage.store_active_pieces.AddRange(PartPrefabs.weapons);
		garage.store_batteries.AddRange(PartPrefabs.batteries);
		garage.store_generators.AddRange(PartPrefabs.generators);
		garage.uiCam = uiCamera;
		garage.soundConfirm = Clip("confirm");
		garage.soundCancel = Clip("cancel");

		GameObject display = SceneTools.Child(world, "Display");
		display.AddComponent<AutoRotate>();
		// The rotation tween is added disabled, so only AutoRotate acts on the display until
		// something enables the tween.
		display.AddComponent<TweenRotation>().enabled = false;
		garage.displayBotPosition = display.transform;
		garage.displayBackground = SceneTools.Child(world, "DisplayBackground");
		garage.store_display_camera = SceneTools.Add<Camera>(world, "StoreCamera");
		garage.bot_display_camera = SceneTools.Add<Camera>(world, "BotCamera");
		garage.bot_topView_camera = SceneTools.Add<Camera>(world, "TopViewCamera");
		garage.bot_preiew_camera = SceneTools.Add<Camera>(world, "PreviewCamera");

		garage.labelBotName = new UILabel[] { SceneTools.Label(go, "Name") };
		garage.categoryTween = SceneTools.Add<UITweener>(go, "Categories");
		GameObject stats = SceneTools.Child(go, "Stats");
		// Makes Value0 to Value6 and Bar0 to Bar6 under Stats; the Compare group below gets the
		// same seven of each.
		garage.botAttributeValues = SceneTools.Labels(stats, "Value", 7);
		garage.botAttributeBars = SceneTools.Bars(stats, "Bar", 7);
		GameObject compare = SceneTools.Child(go, "Compare");
		garage.botAttributeValues2 = SceneTools.Labels(compare, "Value", 7);
		garage.botAttributeBars2 = SceneTools.Bars(compare, "Bar", 7);

		// SceneTools.Add creates the child "Panel0" carrying a UITweener; its GameObject becomes
		// the parent of the main panel's widgets.
		GameObject main = SceneTools.Add<UITweener>(go, "Panel0").gameObject;
		GameObject coreStats = SceneTools.Child(main, "CoreStats");
		garage.coreAttributeNames = SceneTools.Labels(coreStats, "Name", 3);
		garage.coreAttributeValues = SceneTools.Labels(coreStats, "Value", 3);
		garage.coreAttributeBars = SceneTools.Bars(coreStats, "Bar", 3);
		garage.labelPieceName = SceneTools.Label(main, "PieceName");
		garage.labelPiecePrice = SceneTools.Label(main, "PiecePrice");
		// The equip button itself is not stored on the garage; only its "Label" child is kept, as
		// labelButtonBuyEquip.
		UIButton equip = SceneTools.Button(main, "Equip", Vector3.zero, Vector3.one);
		equip.gameObject.AddComponent<UIKeyNavigation>();
		garage.labelButtonBuyEquip = SceneTools.Label(equip.gameObject, "Label");
		garage.buttonUpgrade = SceneTools.Button(main, "Upgrade", Vector3.zero, Vector3.one).gameObject;
		garage.buttonCancelView = SceneTools.Button(main, "CancelView", Vector3.zero, Vector3.one).gameObject;
		garage.buttonBuySkin = SceneTools.Button(main, "BuySkin", Vector3.zero, Vector3.one).gameObject;
		garage.labelButtonBuySkin = SceneTools.Label(garage.buttonBuySkin, "Label");
		garage.teamLogo = SceneTools.Add<UITexture>(main, "TeamLogo");
		// Set to a new blank texture, so show prints this widget as a texture line.
		garage.teamLogo.mainTexture = new Texture2D();

		GameObject weapons = SceneTools.Add<UITweener>(go, "Panel1").gameObject;
		garage.labelWeaponName = SceneTools.Label(weapons, "WeaponName");
		garage.spriteWeaponIcon = SceneTools.Add<UISprite>(weapons, "WeaponIcon");
		GameObject weaponStats = SceneTools.Child(weapons, "WeaponStats");
		garage.weaponAttributeNames = SceneTools.Labels(weaponStats, "Name", 4);
		garage.weaponAttributeValues = SceneTools.Labels(weaponStats, "Value", 4);
		garage.weaponAttributeBars = SceneTools.Bars(weaponStats, "Bar", 4);
		garage.buttonRemove = SceneTools.Button(weapons, "Remove", Vector3.zero, Vector3.one).gameObject;
		garage.buttonSell = SceneTools.Button(weapons, "Sell", Vector3.zero, Vector3.one).gameObject;
		garage.weaponsListPanel = SceneTools.Add<UIScrollView>(weapons, "WeaponList");
		garage.weaponsListPanel.gameObject.AddComponent<UITweener>();
		garage.weaponsGrid = SceneTools.Add<UIGrid>(garage.weaponsListPanel.gameObject, "Grid");
		garage.panelShopWeapons = SceneTools.Add<UIScrollView>(weapons, "Shop");
		garage.gridShopWeapons = SceneTools.Add<UIGrid>(garage.panelShopWeapons.gameObject, "Grid");
		garage.buttonBuyShopWeapons = SceneTools.Button(weapons, "BuyShop", Vector3.zero, Vector3.one).gameObject;

		GameObject engines = SceneTools.Add<UITweener>(go, "Panel2").gameObject;
		garage.labelEngineName = SceneTools.Label(engines, "EngineName");
		garage.spriteEngineIcon = SceneTools.Add<UISprite>(engines, "EngineIcon");
		GameObject engineStats = SceneTools.Child(engines, "EngineStats");
		garage.engineAttributeNames = SceneTools.Labels(engineStats, "Name", 2);
		garage.engineAttributeValues = SceneTools.Labels(engineStats, "Value", 2);
		garage.engineAttributeBars = SceneTools.Bars(engineStats, "Bar", 2);
		garage.buttonSellEngine = SceneTools.Button(engines, "SellEngine", Vector3.zero, Vector3.one).gameObject;
		garage.batteryListPanel = SceneTools.Add<UIScrollView>(engines, "BatteryList");
		garage.batteryGrid = SceneTools.Add<UIGrid>(garage.batteryListPanel.gameObject, "Grid");
		garage.engineListPanel = SceneTools.Add<UIScrollView>(engines, "GeneratorList");
		garage.engineListPanel.gameObject.AddComponent<UITweener>();
		garage.engineGrid = SceneTools.Add<UIGrid>(garage.engineListPanel.gameObject, "Grid");
		garage.panelShopEngines = SceneTools.Add<UIScrollView>(engines, "Shop");
		garage.gridShopEngines = SceneTools.Add<UIGrid>(garage.panelShopEngines.gameObject, "Grid");
		garage.buttonBuyShopEngine = SceneTools.Button(engines, "BuyShop", Vector3.zero, Vector3.one).gameObject;
		garage.batteryIcon = SceneTools.Add<UISprite>(engines, "Battery");
		garage.batteryLevelSlider = SceneTools.Bar(engines, "BatteryLevel");
		garage.engineIcon = SceneTools.Add<UISprite>(engines, "Generator");
		garage.engineLevelSlider = SceneTools.Bar(engines, "GeneratorLevel");
		// The order here, main, weapons, engines, follows the Panel0 to Panel2 names, so index i
		// of panelTweens is the tween of Panel i.
		garage.panelTweens = new UITweener[] { main.GetComponent<UITweener>(), weapons.GetComponent<UITweener>(), engines.GetComponent<UITweener>() };
		for (int i = 0; i < garage.panelTweens.Length; i++)
		{
			// Every panel tween calls garage.HideInvisiblePanels when it finishes.
			garage.panelTweens[i].onFinished.Add(new EventDelegate(garage.HideInvisiblePanels));
		}
		// The weapons and engines panels start hidden, so only Panel0 is visible when the UI root
		// wakes.
		weapons.SetActive(false);
		engines.SetActive(false);

		// Weapon slots: buttons that are also drop targets, at screen points (100 + 100 * i, 100).
		garage.groupSlotButtons = SceneTools.Child(go, "Slots");
		// The three slot arrays hold five entries each, indexed by the slot number that the loop
		// also gives each DragSlot.
		garage.slotSymbols = new UIWidget[5];
		garage.slotIcons = new UISprite[5];
		garage.labelSlotPrices = new UILabel[5];
		for (int i = 0; i < 5; i++)
		{
			UIButton slot = SceneTools.Button(garage.groupSlotButtons, "Slot" + i, new Vector3(100 + 100 * i, 100, 0), new Vector3(80, 80, 1));
			DragSlot drag = slot.gameObject.AddComponent<DragSlot>();
			// m_garage and m_slot are set by reflection. If a field of that name does not exist,
			// GetField returns null and SetValue throws.
			SceneTools.Set(drag, "m_garage", garage);
			SceneTools.Set(drag, "m_slot", i);
			// slotSymbols is typed UIWidget but holds a UISprite, hence the cast on the next line
			// to set its sprite name.
			garage.slotSymbols[i] = SceneTools.Add<UISprite>(slot.gameObject, "Lock");
			((UISprite)garage.slotSymbols[i]).spriteName = "lock";
			garage.slotIcons[i] = SceneTools.Add<UISprite>(slot.gameObject, "Icon");
			garage.labelSlotPrices[i] = SceneTools.Label(slot.gameObject, "Price");
		}
		garage.draggingIcon = SceneTools.Add<UISprite>(go, "DraggingIcon");
		// Disabled, and Session.Describe skips disabled sprites, so show does not list it until it
		// is enabled.
		garage.draggingIcon.enabled = false;

		// Both entry prefabs are built under the inactive Prefabs root; only the shop version gets
		// a price label.
		garage.listPrefab = ListWidgetPrefab(prefabs, "ListWidget", false);
		garage.shopWidgetPrefab = ListWidgetPrefab(prefabs, "ShopWidget", true);
		// As the shop entry prefab is set up in the editor: a press shows the part in the shop.
		garage.shopWidgetPrefab.m_pressedEvent = "SetPressedShop";
		garage.shopWidgetPrefab.m_draggingEvent = string.Empty;
		return garage;
	}

	/// <summary>
	/// Builds one list-entry prefab on the UI layer with a 200 by 90 collider. It holds a dark
	/// background sprite, an icon, a name label, a level bar and one disabled evidence tween. The
	/// price label exists only when shop is true and is null otherwise.
	/// </summary>
	static ListWidget ListWidgetPrefab(GameObject prefabs, string name, bool shop)
	{
		GameObject go = SceneTools.Child(prefabs, name);
		go.layer = SceneTools.UI_LAYER;
		go.AddComponent<BoxCollider>().size = new Vector3(200, 90, 1);
		ListWidget widget = go.AddComponent<ListWidget>();
		widget.backgroundPressed = SceneTools.Add<UISprite>(go, "Background");
		widget.backgroundPressed.spriteName = "background";
		// Not opaque white, so Session.Tint adds this colour to the background's show line.
		widget.backgroundPressed.color = new Color(0.3f, 0.3f, 0.3f, 1f);
		widget.texture = SceneTools.Add<UISprite>(go, "Icon");
		widget.labelName = SceneTools.Label(go, "Name");
		widget.levelSlider = SceneTools.Bar(go, "Level");
		widget.labelPrice = shop ? SceneTools.Label(go, "Price") : null;
		widget.tweenEvidence = new UITweener[] { SceneTools.Add<UITweener>(go, "Evidence") };
		widget.tweenEvidence[0].enabled = false;
		SceneTools.Child(go, "CenterOnSelect").AddComponent<UICenterOnSelect>();
		return widget;
	}

	/// <summary>
	/// Puts the managers on the Managers root. AudioManager's two sources and BackgroundManager's
	/// three backgrounds are private fields and are set by reflection. The backgrounds are children
	/// of World/Backgrounds. The ladder tournament gets a single arena, and the credits manager
	/// gets only the label built on the garage.
	/// </summary>
	static void BuildManagers(GameObject managers, GameObject world, UILabel creditsLabel)
	{
		AudioManager audio = managers.AddComponent<AudioManager>();
		SceneTools.Set(audio, "m_soundSource", SceneTools.Add<AudioSource>(managers, "Sound"));
		SceneTools.Set(audio, "m_musicSource", SceneTools.Add<AudioSource>(managers, "Music"));
		MusicPlayer music = managers.AddComponent<MusicPlayer>();
		music.clips = new AudioClip[] { Clip("theme"), Clip("battle"), Clip("credits") };
		managers.AddComponent<RewardManager>();
		managers.AddComponent<GameSettings>();
		managers.AddComponent<UITransitionManager>();
		managers.AddComponent<UINavigationHelper>();
		TournmentManager tournments = managers.AddComponent<TournmentManager>();
		tournments.ladderMatch = new Tournment();
		tournments.ladderMatch.arenas = new string[] { "Junkyard" };
		BackgroundManager backgrounds = managers.AddComponent<BackgroundManager>();
		GameObject backdrop = SceneTools.Child(world, "Backgrounds");
		SceneTools.Set(backgrounds, "m_backgrounds", new GameObject[] { SceneTools.Child(backdrop, "GarageBackground"), SceneTools.Child(backdrop, "ShopBackground"), SceneTools.Child(backdrop, "WeaponsBackground") });
		CreditsLabelManager credits = managers.AddComponent<CreditsLabelManager>();
		SceneTools.Set(credits, "m_labels", new UILabel[] { creditsLabel });
	}

	/// <summary>
	/// Builds three modal panels: popup, textbox and currency offer. Each is a manager object with
	/// a "Panel" child, stored in m_panel, and every Panel is deactivated once built.
	/// </summary>
	static void BuildPanels(GameObject ui)
	{
		PopupManager popup = SceneTools.Add<PopupManager>(ui, "Popup");
		GameObject panel = SceneTools.Child(popup.gameObject, "Panel");
		SceneTools.Set(popup, "m_panel", panel);
		SceneTools.Set(popup, "m_labelMessage", SceneTools.Label(panel, "Message"));
		// The field names are made from i, giving m_button1, m_labelButton1, m_button2 and
		// m_labelButton2. The popup's fields must carry exactly these names, or Set throws.
		for (int i = 1; i <= 2; i++)
		{
			UIButton button = SceneTools.Button(panel, "Button" + i, Vector3.zero, Vector3.one);
			SceneTools.Set(popup, "m_button" + i, button);
			SceneTools.Set(popup, "m_labelButton" + i, SceneTools.Label(button.gameObject, "Label"));
		}
		panel.SetActive(false);

		TextboxManager textbox = SceneTools.Add<TextboxManager>(ui, "Textbox");
		// The panel variable is reused, and each panel is hidden only after its own fields are
		// set.
		panel = SceneTools.Child(textbox.gameObject, "Panel");
		SceneTools.Set(textbox, "m_panel", panel);
		SceneTools.Set(textbox, "m_labelTitle", SceneTools.Label(panel, "Title"));
		SceneTools.Set(textbox, "m_labelText", SceneTools.Label(panel, "Text"));
		panel.SetActive(false);

		CurrencyOfferUI offer = SceneTools.Add<CurrencyOfferUI>(ui, "CurrencyOffer");
		panel = SceneTools.Child(offer.gameObject, "Panel");
		SceneTools.Set(offer, "m_panel", panel);
		// This title is never stored on the offer component; its text is set once here.
		SceneTools.Label(panel, "Title").text = "KPS packs";
		panel.SetActive(false);
	}

	/// <summary>
	/// Gives the picker and the garage the same BotColors instance. It holds four colours and two
	/// three-colour schemes. A swatch prefab is built under Prefabs, and the picker also gets a
	/// table, three colour displays and a selection pointer.
	/// </summary>
	static void BuildColorPicker(GameObject ui, Garage garage, GameObject prefabs)
	{
		ColorPicker picker = SceneTools.Add<ColorPicker>(ui, "ColorPicker");
		BotColors colors = picker.gameObject.AddComponent<BotColors>();
		colors.Colors = new Color[] { new Color(1, 0, 0, 0), new Color(0, 0, 1, 1), new Color(1, 1, 0, 1), new Color(0.2f, 0.2f, 0.2f, 1) };
		colors.ColorSchemes = new BotColors.ColorScheme[] { Scheme(Color.red, Color.white, Color.black), Scheme(Color.green, Color.black, Color.white) };
		garage.botColors = colors;
		SceneTools.Set(picker, "m_garage", garage);
		SceneTools.Set(picker, "m_botColors", colors);
		SceneTools.Set(picker, "m_table", SceneTools.Add<UITable>(picker.gameObject, "Table"));
		UISprite swatch = SceneTools.Add<UISprite>(prefabs, "Swatch");
		swatch.spriteName = "swatch";
		swatch.gameObject.AddComponent<UIEventTrigger>();
		swatch.gameObject.AddComponent<UIButton>();
		SceneTools.Set(picker, "m_colorSpritePrefab", swatch);
		UISprite[] displays = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Button always adds a UISprite, so GetComponent finds one; display i sits at (600,
			// 100 + 60 * i), for example Display2 at (600, 220).
			displays[i] = SceneTools.Button(picker.gameObject, "Display" + i, new Vector3(600, 100 + 60 * i, 0), new Vector3(50, 50, 1)).GetComponent<UISprite>();
		}
		SceneTools.Set(picker, "m_colorDisplays", displays);
		SceneTools.Set(picker, "m_colorSelectionPointer", SceneTools.Child(picker.gameObject, "Pointer").transform);
	}

	static BotColors.ColorScheme Scheme(Color color1, Color color2, Color color3)
	{
		BotColors.ColorScheme scheme = new BotColors.ColorScheme();
		scheme.Color1 = color1;
		scheme.Color2 = color2;
		scheme.Color3 = color3;
		return scheme;
	}

	/// <summary>
	/// A strip behind three buttons at screen points (-200, -1000), (0, -1000) and (200, -1000), below
	/// the lists.
	/// </summary>
	static void BuildHoverStrip(GameObject ui)
	{
		// The strip's local z is 10, and each button's is -10, which puts the buttons back at z 0
		// relative to UI Root.
		GameObject strip = SceneTools.Child(ui, "Hover", new Vector3(0, -1000, 10));
		strip.layer = SceneTools.UI_LAYER;
		// Centred on the strip, 700 by 100 spans x -350 to 350 and covers the three 150-wide
		// buttons, which reach from -275 to 275, and their height of 80.
		strip.AddComponent<BoxCollider>().size = new Vector3(700, 100, 1);
		strip.AddComponent<HoverActivation>();
		for (int i = 0; i < 3; i++)
		{
			SceneTools.Button(strip, "Button" + i, new Vector3(-200 + 200 * i, 0, -10), new Vector3(150, 80, 1));
		}
	}

	/// <summary>
	/// Builds the ladder row's labels and background; a press on its challenge button calls
	/// row.Challenge.
	/// </summary>
	static LadderBotUI BuildLadder(GameObject ui)
	{
		LadderBotUI row = SceneTools.Add<LadderBotUI>(ui, "LadderRow");
		row.labelPosition = SceneTools.Label(row.gameObject, "Position");
		row.labelNamePlayer = SceneTools.Label(row.gameObject, "Player");
		row.labelNameBot = SceneTools.Label(row.gameObject, "Bot");
		row.labelScore = SceneTools.Label(row.gameObject, "Score");
		row.background = SceneTools.Add<UISprite>(row.gameObject, "Background");
		row.background.spriteName = "background";
		UIButton challenge = SceneTools.Button(row.gameObject, "Challenge", Vector3.zero, Vector3.one);
		challenge.onClick.Add(new EventDelegate(row.Challenge));
		row.buttonChallenge = challenge.gameObject;
		return row;
	}
}
