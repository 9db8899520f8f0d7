/*
 * Runs the bot customization screen. Start turns the saved inventory name strings into part
 * prefabs through Resources.Load, builds NGUI list widgets for owned and shop parts, and rebuilds
 * the saved bot by stepping through each category with SelectPart. The core is an instance placed
 * at displayBotPosition; movement system, weapons, battery and generator are handed to that core.
 * The field selection decides which list current_inventory_selection indexes, and ViewPart applies
 * that entry as a preview. LoadFromCache undoes a preview from cached_bot_information, while
 * SelectPart commits it, and initialized_battlebot keeps display and caching code idle until
 * LoadBattlebot has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Garage : MonoBehaviour
{
	/// <summary>
	/// Orders cores by name, then weight, then health, all ascending. Two cores both named the same
	/// with weights 10 and 20 sort with the weight-10 entry first.
	/// </summary>
	public class BotCoreComparer:IComparer<BotCore>{
		public BotCoreComparer(){
		}
		
		public int Compare(BotCore x, BotCore y){
			if(x.name.CompareTo(y.name) != 0)
				return x.name.CompareTo(y.name);
			else if(x.weight.CompareTo(y.weight) != 0)
				return x.weight.CompareTo(y.weight);
			else
				return x.health.CompareTo(y.health);
		}
	}
	
	/// <summary>
	/// Orders movement systems by name, then weight, then topSpeed, ascending. Start sorts
	/// store_movement_systems with it before anything indexes that list.
	/// </summary>
	public class BotMovementComparer:IComparer<BotMovementSystem>{
		public BotMovementComparer(){
		}
		
		public int Compare(BotMovementSystem x, BotMovementSystem y){
			if(x.name.CompareTo(y.name) != 0)
				return x.name.CompareTo(y.name);
			else if(x.weight.CompareTo(y.weight) != 0)
				return x.weight.CompareTo(y.weight);
			else
				return x.topSpeed.CompareTo(y.topSpeed);
		}
	}
	
	/// <summary>
	/// Orders weapons by level from highest to lowest, then by name and weight ascending. Start
	/// sorts store_active_pieces with it, so shop widget indices follow this order.
	/// </summary>
	public class BotWeaponComparer:IComparer<BotSlotPiece>{
		public BotWeaponComparer(){
		}
		
		public int Compare(BotSlotPiece x, BotSlotPiece y){
			
			// The arguments are swapped on the return so higher levels come first. For levels 1
			// and 3, y.level.CompareTo(x.level) is positive when x is level 1, so the level-3
			// piece sorts ahead.
			if(x.level.CompareTo(y.level) != 0)
				return y.level.CompareTo(x.level);
			
			else if(x.name.CompareTo(y.name) != 0)
				return x.name.CompareTo(y.name);
			else
				return x.weight.CompareTo(y.weight);
		}
	}
	
	/// <summary>
	/// Orders batteries by name, then weight, then capacity, ascending. Start sorts store_batteries
	/// with it before building the shop battery widgets.
	/// </summary>
	public class BotBatteryComparer:IComparer<BotBattery>{
		public BotBatteryComparer(){
		}
		
		public int Compare(BotBattery x, BotBattery y){
			if(x.name.CompareTo(y.name) != 0)
				return x.name.CompareTo(y.name);
			else if(x.weight.CompareTo(y.weight) != 0)
				return x.weight.CompareTo(y.weight);
			else
				return x.capacity.CompareTo(y.capacity);
		}
	}
	
	/// <summary>
	/// Orders generators by name, then weight, then generationFactor, ascending. Start sorts
	/// store_generators with it before building the shop generator widgets.
	/// </summary>
	public class BotGeneratorComparer:IComparer<BotEnergyGenerator>{
		public BotGeneratorComparer(){
		}
		
		public int Compare(BotEnergyGenerator x, BotEnergyGenerator y){
			if(x.name.CompareTo(y.name) != 0)
				return x.name.CompareTo(y.name);
			else if(x.weight.CompareTo(y.weight) != 0)
				return x.weight.CompareTo(y.weight);
			else
				return x.generationFactor.CompareTo(y.generationFactor);
		}
	}
	
	/// <summary>
	/// Category being edited. It picks the branch taken by ViewPart, UpdatePieceDisplay and
	/// RemovePart, and the list that current_inventory_selection points into. SetSelectionType is
	/// the usual setter. SetPressedBattery, SetPressedGenerator, SetPreview, SetDraggingBattery,
	/// SetDraggingGenerator and UpgradePiece assign it directly and skip the panel and camera
	/// setup.
	/// </summary>
	public BattlebotUtils.BotPartType selection;

	/// <summary>
	/// For core and movement this is an index into store_cores or store_movement_systems. For
	/// weapons, batteries and generators it indexes the matching inventory_ list.
	/// </summary>
	public int current_inventory_selection;
	/// <summary>
	/// Upper bound for wrapping current_inventory_selection in the next and back handlers.
	/// SetSelectionType sets it to the size of the list for the new category.
	/// </summary>
	[HideInInspector]
	public int current_inventory_selection_length;
	/// <summary>
	/// Slot index from 0 to 4, used for selected_active_pieces and the core's activePieceSlots.
	/// PiecePositionMatch also uses it to decide which weapons fit.
	/// </summary>
	public int current_active_slot;
	public int current_passive_slot;
	/// <summary>
	/// Fixed at five entries. A null entry means the slot is empty. UpdatePieceDisplay indexes this
	/// array with the slotIcons loop, so slotIcons must not have more than five entries.
	/// </summary>
	public BotSlotPiece[] selected_active_pieces = new BotSlotPiece[5];
	public BotSlotPiece[] selected_passive_pieces = new BotSlotPiece[5];
	
	
	/// <summary>
	/// UpdateBotInformation paints the load bar (row 6) in this colour while total weight is within
	/// capacity, and in invalidStatusColor once it goes over.
	/// </summary>
	public Color defaultStatusColor = Color.green;
	public Color invalidStatusColor = Color.red;
	
	public BotColors botColors;
	
	/// <summary>
	/// One overlay per slot. UpdateSlotSymbols hides it for slots the core has available and shows
	/// it for locked ones.
	/// </summary>
	public UIWidget[] slotSymbols;
	public UITexture teamLogo;
	
	//List of pieces currently selected
	[HideInInspector]
	public BotCore selected_core;
	[HideInInspector]
	public BotMovementSystem selected_movement_system;
	[HideInInspector]
	public BotBattery selected_battery;
	[HideInInspector]
	public BotEnergyGenerator selected_generator;
	
	//List of pieces available in the store
	public List<BotCore> store_cores = new List<BotCore>();
	public List<BotMovementSystem> store_movement_systems = new List<BotMovementSystem>();
	public List<BotSlotPiece> store_active_pieces = new List<BotSlotPiece>();
	public List<BotSlotPiece> store_passive_pieces = new List<BotSlotPiece>();
	public List<BotBattery> store_batteries = new List<BotBattery>();
	public List<BotEnergyGenerator> store_generators = new List<BotEnergyGenerator>();
	
	/// <summary>
	/// World position that DismissCategoryButtons moves the category bar to once its hide tween has
	/// had time to run.
	/// </summary>
	Vector3 disposePosition = new Vector3(0,-5000,0);
	
	//List of pieces in the player's inventory
	public List<BotCore> inventory_cores= new List<BotCore>();
	public List<BotMovementSystem> inventory_movement_systems= new List<BotMovementSystem>();
	public List<BotSlotPiece> inventory_active_pieces = new List<BotSlotPiece>();
	public List<BotSlotPiece> inventory_passive_pieces = new List<BotSlotPiece>();
	public List<BotBattery> inventory_batteries = new List<BotBattery>();
	public List<BotEnergyGenerator> inventory_generators = new List<BotEnergyGenerator>();
	
	//Current selected piece of bot's component
	public BotComponent currentSelection;
	
	public GameObject displayBackground;
	
	//Position where the bot is displayed in the 3D world
	public Transform displayBotPosition;
	/// <summary>
	/// Target Y angle for each slot, used by RotateToSlot.
	/// </summary>
	float[] m_slotAngles = new float[5];
	
	//Camera that displays the store
	public Camera store_display_camera;
	
	//Camera that displays the player's bot
	public Camera bot_display_camera,
	
	bot_topView_camera,
	
	bot_preiew_camera;
	
	//Buttons
	public GameObject buttonCancelView;
	
	public GameObject buttonRemove,
						buttonUpgrade,
						buttonSell,
						buttonSellEngine;
						
	public UILabel[] labelBotName;
	public UILabel 	labelPieceName,
					labelWeaponName,
					labelEngineName,
					labelPiecePrice;
					
	public UISprite spriteWeaponIcon,
					spriteEngineIcon;
					
	public UILabel[] labelSlotPrices;
	
	public GameObject buttonBuySkin;
	
	public UILabel labelButtonBuySkin,
					labelButtonBuyEquip;
	
	//UI elements that display the attribute's values of a bot
	public UILabel[]	botAttributeValues;
	public UISlider[]	botAttributeBars;
	
	//UI elements that display the aditional attributes of a bot
	public UILabel[]	botAttributeValues2;
	public UISlider[]	botAttributeBars2;
	
	//HUD
	public UILabel[] coreAttributeNames;
	public UILabel[] coreAttributeValues;
	public UISlider[] coreAttributeBars;
	
	//Weapon Attributes UI
	public UILabel[] weaponAttributeNames;
	public UILabel[] weaponAttributeValues;
	public UISlider[] weaponAttributeBars;
	
	public UILabel[] engineAttributeNames;
	public UILabel[] engineAttributeValues;
	public UISlider[] engineAttributeBars;
	
	public UILabel shopSelectionName;
	public UILabel[] 	shopAttributeNames,
						shopAttributeValues;
	public UISlider[] 	shopAttributeBars;

	public GameObject groupSlotButtons;
	
	public UITweener[] panelTweens;
	
	public AudioClip soundConfirm, soundCancel;
	
	public GameObject skinsGroup,
					  buttonBack;

	//Clothing Shop
	public UIScrollView panelShopWeapons;
	public UIScrollView panelShopEngines;
	public UIGrid gridShopWeapons;
	public UIGrid gridShopEngines;
	
	//ShopReference
	public BattlebotUtils.BotPartType shopCategory;
	public ListWidget shopWidgetPrefab,
					  buttonShopWeapon,
					  buttonShopEngine;
	public GameObject buttonBuyShopWeapons,
					  buttonBuyShopEngine;

	//Clothing Inventory references
	public ListWidget listPrefab;
	public UISprite[] slotIcons;
	public UIGrid weaponsGrid,
				  engineGrid,
				  batteryGrid;
	public UIScrollView weaponsListPanel,
						engineListPanel,
						batteryListPanel;
	/// <summary>
	/// Rebuilt by RefreshWeaponInventory and RefreshEngineInventory. Each widget's m_index is the
	/// position of its part in the matching inventory or store list.
	/// </summary>
	public List<ListWidget> weaponWidgets = new List<ListWidget>();
	public List<ListWidget> engineWidgets = new List<ListWidget>();
	public List<ListWidget> batteryWidgets = new List<ListWidget>();
	public List<ListWidget> shopWeaponWidgets = new List<ListWidget>();
	public List<ListWidget> shopEngineWidgets = new List<ListWidget>();
	
	/// <summary>
	/// Price of the part last shown, set by ViewPart for cores and movement and by
	/// UpdateShopDisplay.
	/// </summary>
	int current_price;
	/// <summary>
	/// Index into panelTweens: 0 for core and movement, 1 for weapons, 2 for engines and the shop.
	/// </summary>
	int current_panel = 0;
	
	public UISprite draggingIcon;
	public UICamera uiCam;
	
	public UISprite engineIcon;
	public UISlider engineLevelSlider;
	public UISprite batteryIcon;
	public UISlider batteryLevelSlider;
	
	/// <summary>
	/// Stat totals from the previous UpdateBotInformation call. The next call compares against them
	/// to colour the second set of labels. A cached zero counts as "no earlier value", and the
	/// colour is left as it was.
	/// </summary>
	float cached_hp, cached_damage, cached_speed, cached_battery, cached_generator, cached_armor, cached_weight;

	public UITweener categoryTween;
	
	bool m_open;
	
	/// <summary>
	/// Snapshot of the committed build. LoadFromCache rebuilds the bot from it. CheckAvailability
	/// and the buy/equip label use it to decide what the player owns and has equipped.
	/// </summary>
	BattlebotUtils.BotInformation cached_bot_information;
	
	bool viewing;
	/// <summary>
	/// Writing through this property also shows or hides the cancel-view button. Assigning the raw
	/// field instead would leave that button out of step.
	/// </summary>
	bool viewingPiece{
		get{
			return viewing;
		}
		set{
			viewing = value;
			buttonCancelView.SetActive(viewing);
		}
	}
	
	/// <summary>
	/// False while LoadBattlebot is assembling the bot. CacheSelection, LoadFromCache,
	/// UpdatePieceDisplay and UpdateBotInformation return early in that state, so they never read a
	/// half-built selection.
	/// </summary>
	bool initialized_battlebot;
	
	/// <summary>
	/// Records the current assembly as the committed build by part names. Requires core, movement
	/// system, battery and generator to be non-null, because each name is read unconditionally.
	/// </summary>
	public void CacheSelection(){
		if(!initialized_battlebot){
			return;
		}
		BattlebotUtils.BotInformation temp = new BattlebotUtils.BotInformation();
		// Instantiate appends "(Clone)" to names. It is stripped so the stored names match the
		// prefab names used for Resources.Load.
		temp.Core = selected_core.name.Replace("(Clone)",string.Empty);
		temp.MovementSystem = selected_movement_system.name.Replace("(Clone)",string.Empty);
		temp.ActivePieces = new string[selected_active_pieces.Length];
		for(int i=0;i<selected_active_pieces.Length;i++){
			// Empty slots keep a null string at their index, so slot positions survive in the
			// snapshot.
			if(selected_active_pieces[i] != null){
				temp.ActivePieces[i] = selected_active_pieces[i].name.Replace("(Clone)",string.Empty);
			}
		}
		temp.PassivePieces = new string[selected_passive_pieces.Length];
		for(int i=0;i<selected_passive_pieces.Length;i++){
			if(selected_passive_pieces[i] != null){
				temp.PassivePieces[i] = selected_passive_pieces[i].name.Replace("(Clone)",string.Empty);
			}
		}
		
		temp.Battery = selected_battery.name.Replace("(Clone)",string.Empty);
		temp.Generator = selected_generator.name.Replace("(Clone)",string.Empty);
		temp.Armors = new string[0];
		
		// Every label in labelBotName holds the same name (LoadBattlebot and ConfirmName set them
		// all), so the first one is enough.
		temp.Name = labelBotName[0].text;
		
		this.cached_bot_information = temp;
	}
	
	/// <summary>
	/// Message entry point that opens the garage view.
	/// </summary>
	void OnActivated(){
		ShowGarage();
	}
	
	// Use this for initialization
	void Start ()
	{
		// With UnlockAll on, every store weapon, battery and generator is marked unlocked first,
		// so the unlock filters further down let them all through.
		if(GameConstants.UnlockAll){
			for(int i=0;i<store_active_pieces.Count;i++){
				GameKeys.SetUnlockedPiece(store_active_pieces[i].id, store_active_pieces[i].name);
			}
			
			for(int i=0;i<store_batteries.Count;i++){
				GameKeys.SetUnlockedPiece(store_batteries[i].id, store_batteries[i].name);
			}
			
			for(int i=0;i<store_generators.Count;i++){
				GameKeys.SetUnlockedPiece(store_generators[i].id, store_generators[i].name);
			}
		}
		
		// Empty name strings are skipped. An inventory name with no matching resource makes the
		// cast result null and GetComponent throws.
		for(int i=0;i<BattlebotUtils.CurrentBotInventory.Core.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.Core[i])){
				continue;
			}
			inventory_cores.Add(((GameObject)Resources.Load(GameConstants.PATH_CORE + BattlebotUtils.CurrentBotInventory.Core[i])).GetComponent<BotCore>());
			
			// Puts the owned core in place of the store entry with the same id. For example, an
			// upgraded core loaded from the inventory replaces its base-level store entry at the
			// same index.
			for(int j=0;j<store_cores.Count;j++){
				if(store_cores[j].id == inventory_cores[inventory_cores.Count - 1].id){
					store_cores[j] = inventory_cores[inventory_cores.Count - 1];
				}
			}
		}
		
		for(int i=0;i<BattlebotUtils.CurrentBotInventory.MovementSystem.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.MovementSystem[i])){
				continue;
			}
			inventory_movement_systems.Add(((GameObject)Resources.Load(GameConstants.PATH_MOVEMENT_SYSTEM + BattlebotUtils.CurrentBotInventory.MovementSystem[i])).GetComponent<BotMovementSystem>());
			
			for(int j=0;j<store_movement_systems.Count;j++){
				if(store_movement_systems[j].id == inventory_movement_systems[inventory_movement_systems.Count - 1].id){
					store_movement_systems[j] = inventory_movement_systems[inventory_movement_systems.Count - 1];
				}
			}
		}
		
		// Owned weapons are only collected here. They are not merged into store_active_pieces, so
		// the shop keeps offering every level.
		for(int i =0; i<BattlebotUtils.CurrentBotInventory.ActivePieces.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.ActivePieces[i])){
				continue;
			}
			inventory_active_pieces.Add(((GameObject)Resources.Load(GameConstants.PATH_ACTIVE_PIECES+BattlebotUtils.CurrentBotInventory.ActivePieces[i])).GetComponent<BotSlotPiece>());
		}
		
		for(int i=0;i<BattlebotUtils.CurrentBotInventory.PassivePieces.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.PassivePieces[i])){
				continue;
			}
			inventory_passive_pieces.Add(((GameObject)Resources.Load(GameConstants.PATH_PASSIVE_PIECES+BattlebotUtils.CurrentBotInventory.PassivePieces[i])).GetComponent<BotSlotPiece>());
		}
		
		for(int i=0;i<BattlebotUtils.CurrentBotInventory.Battery.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.Battery[i])){
				continue;
			}
			inventory_batteries.Add(((GameObject)Resources.Load(GameConstants.PATH_BATTERIES+BattlebotUtils.CurrentBotInventory.Battery[i])).GetComponent<BotBattery>());
		}
		
		for(int i=0;i<BattlebotUtils.CurrentBotInventory.Generator.Count;i++){
			if(string.IsNullOrEmpty(BattlebotUtils.CurrentBotInventory.Generator[i])){
				continue;
			}
			inventory_generators.Add(((GameObject)Resources.Load(GameConstants.PATH_GENERATORS+BattlebotUtils.CurrentBotInventory.Generator[i])).GetComponent<BotEnergyGenerator>());
		}

		// Sorting happens before the widgets are built, so widget index i and store list index i
		// refer to the same part.
		BotMovementComparer mbc = new BotMovementComparer();
		store_movement_systems.Sort(mbc);

		BotWeaponComparer wbc = new BotWeaponComparer();
		store_active_pieces.Sort(wbc);

		// Unlockable pieces that are still locked are left out of the list. The store index i is
		// still passed through, so widget indices can have gaps but always point back into the
		// sorted store list.
		for(int i=0;i<store_active_pieces.Count;i++){
			if(!store_active_pieces[i].unlockable || GameKeys.CheckUnlockedPiece(store_active_pieces[i].id, store_active_pieces[i].name)){
				AddShopWeaponToList(i, store_active_pieces[i].id, store_active_pieces[i].iconID, store_active_pieces[i].price, store_active_pieces[i].level, store_active_pieces[i].name);
			}
		}
		
		for(int i = 0; i< inventory_active_pieces.Count; i++){
			AddWeaponToList(i, inventory_active_pieces[i].id, inventory_active_pieces[i].iconID, inventory_active_pieces[i].level, inventory_active_pieces[i].name);
		}
		
		BotBatteryComparer sbbc = new BotBatteryComparer();
		store_batteries.Sort(sbbc);
		
		// Battery and generator shop widgets share gridShopEngines and shopEngineWidgets. Each
		// keeps its own list index, and m_pressedEvent tells the two kinds apart.
		for(int i = 0; i< store_batteries.Count; i++){
			if(!store_batteries[i].unlockable || GameKeys.CheckUnlockedPiece(store_batteries[i].id, store_batteries[i].name)){
				AddShopBatteryToList(i, store_batteries[i].id, store_batteries[i].iconID, store_batteries[i].price, store_batteries[i].level, store_batteries[i].name);
			}
		}
		
		for(int i = 0; i< inventory_batteries.Count; i++){
			AddBatteryToList(i, inventory_batteries[i].id, inventory_batteries[i].iconID, inventory_batteries[i].level, inventory_batteries[i].name);
		}
		
		BotGeneratorComparer sbgc = new BotGeneratorComparer();
		store_generators.Sort(sbgc);
		
		for(int i = 0; i< store_generators.Count; i++){
			if(!store_generators[i].unlockable || GameKeys.CheckUnlockedPiece(store_generators[i].id, store_generators[i].name)){
				AddShopEngineToList(i, store_generators[i].id, store_generators[i].iconID, store_generators[i].price, store_generators[i].level, store_generators[i].name);
			}
		}
		
		for(int i = 0; i< inventory_generators.Count; i++){
			AddEngineToList(i, inventory_generators[i].id, inventory_generators[i].iconID, inventory_generators[i].level, inventory_generators[i].name);
		}
		
		// Must run after the inventory lists are filled, because LoadBattlebot picks weapons,
		// batteries and generators out of them by name.
		LoadBattlebot();
		
		
		SetSelectionType((int)BattlebotUtils.BotPartType.core);
		
		// Keeps the bot display cameras off until ShowGarage turns them on.
		TurnDisplay(false);
		
		CheckCoreVictories();
		
		UnlockInitialBatteries();
		
		// Saves at once, so any fallback parts LoadBattlebot picked, or the default name, are
		// persisted.
		SaveChanges(false);
		
		UpdateSlotPrices();
		
		MenuRotation();
	}
	
	void LoadBattlebot(){

		// Reads the saved build for the currently selected bot slot from GameKeys and rebuilds it.
		BattlebotUtils.BotInformation temp = GameKeys.LoadSelectedBattlebot();
		LoadBattlebot(temp);
	}
	
	/// <summary>
	/// Rebuilds the bot from part names by repeating the user's own steps: for each category it
	/// sets the type and index, then calls SelectPart. Slots are emptied first so weapons from the
	/// previous build are not carried over. The passive array is not cleared.
	/// </summary>
	void LoadBattlebot(BattlebotUtils.BotInformation botInformation){
		for(int i=0;i<selected_active_pieces.Length;i++){
			selected_active_pieces[i] = null;
		}
		initialized_battlebot = false;
		BattlebotUtils.BotPartType lastSelection = selection;
		
		for(int i=0;i<labelBotName.Length;i++){
			// Only spaces are stripped for this check. A name of "   " becomes empty and is
			// replaced with "Rumble Bot" before the labels are set.
			if(string.IsNullOrEmpty(botInformation.Name.Replace(" ",string.Empty))){
				botInformation.Name = "Rumble Bot";
			}
			labelBotName[i].text = botInformation.Name;
		}
		
		//Activate Core list
		for(int i = 0; i<store_cores.Count; i++){
			// Names are compared after dropping their first character, so "ACore" and "BCore" both
			// become "Core" and match. If several store entries match, the last one is the core
			// left selected.
			if (store_cores[i].name.Remove(0,1) == botInformation.Core.Remove(0,1)){
				SetSelectionType((int)BattlebotUtils.BotPartType.core);
				current_inventory_selection = i;
				SelectPart();
			}
		}
		
		// Falls back to the first store core when none matched, so the later steps always have a
		// core to attach parts to.
		if(selected_core == null){
			SetSelectionType((int)BattlebotUtils.BotPartType.core);
			current_inventory_selection = 0;
			SelectPart();
		}
		
		//Activate Movement list
		for(int i=0;i<store_movement_systems.Count;i++){
			if(store_movement_systems[i].name.Remove(0,1) == botInformation.MovementSystem.Remove(0,1)){
				SetSelectionType((int)BattlebotUtils.BotPartType.movement);
				current_inventory_selection = i;
				SelectPart();
			}
		}
		
		if(selected_movement_system == null){
			SetSelectionType((int)BattlebotUtils.BotPartType.movement);
			current_inventory_selection = 0;
			SelectPart();
		}
		
		//Activate Slot weapons lists
		for(int i=0;i<inventory_active_pieces.Count;i++){
			for(int j=0;j<botInformation.ActivePieces.Length;j++){
				if(inventory_active_pieces[i].name == botInformation.ActivePieces[j]){
					SetSelectionType((int)BattlebotUtils.BotPartType.active_piece);
					current_inventory_selection = i;
					current_active_slot = j;
					SelectPart();
				}
				
				
			}		
		}
		
		//Activate Passive pieces list
		for(int i=0;i<inventory_passive_pieces.Count;i++){
			for(int j=0;j<botInformation.PassivePieces.Length;j++){
				if(inventory_passive_pieces[i].name == botInformation.PassivePieces[j]){
					SetSelectionType((int)BattlebotUtils.BotPartType.passive_piece);
					current_inventory_selection = i;
					current_passive_slot = j;
					SelectPart();
				}
			}
		}
		//Activate Battery list
		for(int i=0;i < inventory_batteries.Count; i++){
			// Compared by full name, because inventory entries are loaded prefabs and carry no
			// "(Clone)" suffix.
			if(inventory_batteries[i].name == botInformation.Battery){
				SetSelectionType((int)BattlebotUtils.BotPartType.battery);
				current_inventory_selection = i;
				SelectPart();
			}
		}
		
		if(selected_battery == null){
			SetSelectionType((int)BattlebotUtils.BotPartType.battery);
			current_inventory_selection = 0;
			SelectPart();
		}
		
		
		//Activate Energy Generator list
		for(int i=0;i < inventory_generators.Count; i++){
			if(inventory_generators[i].name == botInformation.Generator){
				SetSelectionType((int)BattlebotUtils.BotPartType.generator);
				current_inventory_selection = i;
				SelectPart();
			}
		}
		
		if(selected_generator == null){
			SetSelectionType((int)BattlebotUtils.BotPartType.generator);
			current_inventory_selection = 0;
			SelectPart();
		}
		
		
		// The bot is complete here, so the snapshot is taken and the category the user had before
		// the reload is restored.
		initialized_battlebot = true;
		CacheSelection();
		SetSelectionType((int) lastSelection);
		UpdateBotInformation();
		UpdatePieceDisplay();

		//Check if new skins are available base on victories;
		if(selected_core.id == "Mouz"){
			if(selected_core.level >= 1 && !GameKeys.CheckUnlockedSkin(selected_core.id, 1)){
				RewardManager.instance.UnlockSkin(selected_core.name, 1);
			}
			else if(selected_core.level >= 2 && !GameKeys.CheckUnlockedSkin(selected_core.id, 2)){
				RewardManager.instance.UnlockSkin(selected_core.name, 2);
			}
		}else{
			if(selected_core.level >= 2 && !GameKeys.CheckUnlockedSkin(selected_core.id, 1)){
				RewardManager.instance.UnlockSkin(selected_core.name, 1);
			}
			else if(selected_core.level >= 3 && !GameKeys.CheckUnlockedSkin(selected_core.id, 2)){
				RewardManager.instance.UnlockSkin(selected_core.name, 2);
			}
		}
	}
	
	private void TurnDisplay(bool OnOff){
		if(displayBackground != null){
			displayBackground.SetActive(OnOff);
		}
		
		
		// The store camera is switched off whether the display is being turned on or off.
		store_display_camera.enabled = false;
		bot_display_camera.enabled = OnOff;
	}
	
	private void TurnTopViewDisplay(bool OnOff){
		bot_topView_camera.enabled = OnOff;
	}
	
	private void TurnPreviewDisplay(bool OnOff){
		bot_preiew_camera.enabled = OnOff;
	}
	
	/// <summary>
	/// Saves, then closes the garage.
	/// </summary>
	private void SaveChanges(){
		//Save bot's component selection
		SaveChanges(true);
	}
	
	void SaveChanges(bool closeGarage){
		
		// A preview still showing is rolled back first, so only the committed build is written.
		if(viewingPiece){
			LoadFromCache();
		}
		
		
		BattlebotUtils.BotInformation temp;
		temp = new BattlebotUtils.BotInformation();
		
		temp.Name = labelBotName[0].text;
		temp.Core = selected_core.name.Replace("(Clone)",string.Empty);
		temp.MovementSystem = selected_movement_system.name.Replace("(Clone)",string.Empty);
		temp.ActivePieces = new string[selected_active_pieces.Length];
		
		for(int i=0;i<selected_active_pieces.Length;i++){
			if(selected_active_pieces[i] != null){
				temp.ActivePieces[i] = selected_active_pieces[i].name.Replace("(Clone)",string.Empty);
			}
		}
		
		temp.PassivePieces = new string[selected_passive_pieces.Length];
		
		for(int i=0;i<selected_passive_pieces.Length;i++){
			if(selected_passive_pieces[i] != null){
				temp.PassivePieces[i] = selected_passive_pieces[i].name.Replace("(Clone)",string.Empty);
			}
		}
		temp.Battery = selected_battery.name.Replace("(Clone)",string.Empty);
		temp.Generator = selected_generator.name.Replace("(Clone)",string.Empty);
		
		temp.Armors = new string[0];
		temp.Skin = selected_skin;
		// The build is serialized to a string by BattlebotUtils and stored under the bot index
		// GameKeys reports as selected. The chosen skin goes in the same record.
		GameKeys.SaveBattlebot(BattlebotUtils.BattlebotToString(temp), GameKeys.GetSelectedBattlebot());
		
		
		if(closeGarage){
			CloseGarage();
		}
	}
	
	/// <summary>
	/// Opens the view on the core category and gives NGUI keyboard focus to the first
	/// UIKeyNavigation found among the children.
	/// </summary>
	public void ShowGarage(){
		AutoRotate();
		TurnDisplay(true);
		
		SetSelectionType((int)BattlebotUtils.BotPartType.core);
		m_open = true;
		
		UICamera.selectedObject = GetComponentInChildren<UIKeyNavigation>().gameObject;
	}
	
	void CloseGarage(){
		// Reloads the saved build so anything not saved is dropped from the display.
		LoadBattlebot();
		TurnTopViewDisplay(false);
		TurnPreviewDisplay(false);
		
		// A zero-delay Invoke runs DisplayOff later instead of inside this call.
		Invoke("DisplayOff",0);
		m_open = false;
		MenuRotation();
	}
	
	void DisplayOff(){
		TurnDisplay(false);
	}
	
	/// <summary>
	/// Undoes a preview by rebuilding from cached_bot_information. LoadBattlebot changes the
	/// category, index and slots, so they are saved first. The index and slots are restored after
	/// SetSelectionType because that call resets the index.
	/// </summary>
	public void LoadFromCache(){
		if(!initialized_battlebot){
			return;
		}
		
		BattlebotUtils.BotPartType lastSelection = selection;
		int lastIndex = current_inventory_selection;
		int lastActiveSlot = current_active_slot;
		int lastPassiveSlot = current_passive_slot;
		
		LoadBattlebot(cached_bot_information);
		SetSelectionType((int)lastSelection);
		current_inventory_selection = lastIndex;
		current_active_slot = lastActiveSlot;
		current_passive_slot = lastPassiveSlot;
		UpdatePieceDisplay();
		viewingPiece = false;
	}
	
	/// <summary>
	/// Applies the part at current_inventory_selection to the displayed bot as a preview. The first
	/// call snapshots the committed build. Later calls in the same preview roll back to that
	/// snapshot first, so previews never stack. SelectPart commits by clearing viewingPiece
	/// afterwards.
	/// </summary>
	public void ViewPart(){
		//Show the selected part of the bot
		
		if(selection == BattlebotUtils.BotPartType.active_piece){
			// A weapon that does not fit the current slot, or a locked slot, only plays the cancel
			// sound and changes nothing.
			if(!PiecePositionMatch()){
				WrongSlotMessage();
				return;
			}
		}
		
		
		if(viewingPiece){
			LoadFromCache();
		}else{
			CacheSelection();
		}
		
		switch(selection){
		case BattlebotUtils.BotPartType.core:
			
			// Compares object identity between the store entry and the displayed core instance.
			// When they differ, the old instance and all its attached pieces are destroyed and a
			// new instance is made.
			if(store_cores[current_inventory_selection] != selected_core){
				if(selected_core){
					selected_core.DestroyAllPieces();
					Destroy(selected_core.gameObject);
				}
				selected_core = (BotCore)Instantiate(store_cores[current_inventory_selection],displayBotPosition.position,displayBotPosition.rotation);
				selected_core.gameObject.SetActive(true);
				selected_core.name = selected_core.name.Replace("(Clone)", string.Empty);
				// Freezing all axes keeps the display model from moving under physics.
				selected_core.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				
				current_price = selected_core.price;
				
				if(selected_movement_system){
					selected_core.SetMovementSystem(selected_movement_system);
				}
				
				
				// Weapons are carried over only into slots the new core has available. Slots it
				// lacks are emptied.
				for(int i=0;i<selected_core.activePieceSlots.Count;i++){
					
					if(!selected_core.CheckSlotAvailable(i)){
						selected_active_pieces[i] = null;
						continue;
					}
				
					if(selected_active_pieces[i] != null){
						selected_core.SetActiveSlotPiece(i, selected_active_pieces[i]);
					}
				}
				
				selected_core.cached_transform.parent = displayBotPosition;
				
				// Moves current_active_slot to the first non-null slot entry, wrapping after index
				// 4. For entries [A, null, null, B, C] starting at 1, it stops at 3. The core
				// needs at least one non-null entry among the first five for this loop to end.
				while(selected_core.activePieceSlots[current_active_slot] == null){
					current_active_slot++;
					if(current_active_slot >= selected_active_pieces.Length){
						current_active_slot = 0;
					}
				}
		
				if(selected_battery != null){
					selected_core.SetBattery(selected_battery);
				}
				
				if(selected_generator != null){
					selected_core.SetGenerator(selected_generator);
				}
				
				// The new core takes its saved skin, and the three colour channels are painted
				// again.
				selected_skin = GameKeys.GetCoreSkin(selected_core.id);
				selected_core.SetSkin(selected_skin);
				for(int i =0 ; i< 3; i++){
					PaintCore(GameKeys.GetCoreColor(i), i);
				}
			}
			
			
			break;
			
		case BattlebotUtils.BotPartType.movement:
			if(selected_core){
				// The old movement object is removed from the core before the store entry at the
				// current index is attached.
				selected_core.DestroyMovementSystem();
				
				selected_movement_system = store_movement_systems[current_inventory_selection];
				selected_core.SetMovementSystem(selected_movement_system);
				
				current_price = selected_movement_system.price;
			}
			
			break;
			
		case BattlebotUtils.BotPartType.active_piece:
		
			if(selected_core){
					// Whatever is in the current slot is removed first, then the inventory piece
					// at the current index is recorded in and attached to that slot.
					selected_core.DestroyActiveSlotPiece(current_active_slot);
					selected_active_pieces[current_active_slot] = inventory_active_pieces[current_inventory_selection] ;
					selected_core.SetActiveSlotPiece(current_active_slot, inventory_active_pieces[current_inventory_selection]);
			}
			
			break;
			
			case BattlebotUtils.BotPartType.passive_piece:
			
			
			break;
			case BattlebotUtils.BotPartType.battery:
			
			if(selected_core){
				selected_battery = inventory_batteries[current_inventory_selection];
				selected_core.SetBattery(selected_battery);
				
				batteryIcon.spriteName = inventory_batteries[current_inventory_selection].iconID;
				batteryIcon.MakePixelPerfect();
				// The slider shows level out of 5, so level 3 gives 0.6 and level 5 fills the bar.
				// The generator branch below does the same.
				batteryLevelSlider.value = inventory_batteries[current_inventory_selection].level / 5f;
			}
			
			
			break;
			case BattlebotUtils.BotPartType.generator:
			
			if(selected_core){
				selected_generator = inventory_generators[current_inventory_selection];
				selected_core.SetGenerator(selected_generator);
				
				engineIcon.spriteName = inventory_generators[current_inventory_selection].iconID;
				engineIcon.MakePixelPerfect();
				engineLevelSlider.value = inventory_generators[current_inventory_selection].level / 5f;
			}
			
			break;
			case BattlebotUtils.BotPartType.armor:
			
			break;
		}
		UpdateBotInformation();
		UpdatePieceDisplay();
		viewingPiece = true;
	}
	
	bool PiecePositionMatch(){
		// False when there is no core or the current slot is not available on it. Otherwise it
		// checks the inventory weapon at the current index against the slot.
		if(selected_core == null || !selected_core.CheckSlotAvailable(current_active_slot)){
			return false;
		}
		return PiecePositionMatch(inventory_active_pieces[current_inventory_selection], current_active_slot);
	}
	
	/// <summary>
	/// A piece fits if any of its listed positions allows the slot. Frontal allows every slot
	/// except 0, top allows only 0, and lateral allows every slot except 1 and 2. A lateral-only
	/// piece fits slot 3 but not slot 1. A piece with no positions fits nowhere.
	/// </summary>
	bool PiecePositionMatch(BotSlotPiece piece, int slot){
		bool result = false;
		for(int i=0;i<piece.positions.Length;i++){
			switch (piece.positions[i]){
				case BotSlotPiece.PiecePositioning.frontal:
					if(slot != 0){
						result = true;
					}
					break;
				case BotSlotPiece.PiecePositioning.top:
					if(slot == 0){
						result = true;
					}
					
					break;
				case BotSlotPiece.PiecePositioning.lateral:
					if(slot != 1 && slot != 2){
						result = true;
					}
					break;
			}
		}
		return result;	
	}
	
	public bool CheckAvailability(){
		return CheckAvailability(currentSelection.name, selection);
	}
	
	public bool CheckAvailability(string partName, BattlebotUtils.BotPartType partType){
		// Owned means BattlebotUtils counts at least one copy under that name and type for the
		// cached build.
		return BattlebotUtils.CheckInBotInventory(partName, partType, cached_bot_information) > 0;
	}
	
	private void WrongSlotMessage(){
		AudioManager.instance.PlaySound(gameObject, null,soundCancel,0,false,false);
	}
	
	/// <summary>
	/// When the shown core or movement system is the committed one, the button can only upgrade,
	/// and nothing happens if there is no upgrade. Otherwise an owned part is committed at once and
	/// an unowned one opens the purchase popup. For movement, the upgrade name is read from
	/// selected_movement_system.
	/// </summary>
	public void EquipPart(){
		//Check if already on inventory
		//Check if is upgrade
		//Otherwise check for puchase
		
		if(selection == BattlebotUtils.BotPartType.active_piece && !PiecePositionMatch()){
			WrongSlotMessage();
			return;
		}
		
		if(selection == BattlebotUtils.BotPartType.core && currentSelection.name == cached_bot_information.Core){
			if(!string.IsNullOrEmpty(currentSelection.upgradedPieceName)){
				CheckUpgrade();
				//Has Upgrade
			}
		}
		else if(selection == BattlebotUtils.BotPartType.movement && currentSelection.name == cached_bot_information.MovementSystem ){
			if(!string.IsNullOrEmpty(selected_movement_system.upgradedPieceName)){
				CheckUpgrade();
			}
		}
		else if(CheckAvailability()){
			SelectPart();
		}else{
			CheckPurchase();
		}
	}
	
	public void BuySkin(){
		// Shows the price of the skin at selected_skin. Credits are checked only when the player
		// confirms.
		PopupManager.instance.Show(string.Format(Localization.Get("purchase_confirmation"), Localization.Get("skin") , selected_core.skinPrices[selected_skin].ToString()),new PopupManager.ButtonAction(ConfirmBuySkin) , Localization.Get("confirm"),null, Localization.Get("cancel"));
	}
	
	void ConfirmBuySkin(){
		// On success the skin is unlocked for this core id, its price is deducted, and SelectSkin
		// runs again so the buy button is hidden and the skin is saved as the core's choice.
		if(GameKeys.GetPlayerCredits() >= selected_core.skinPrices[selected_skin]){
			GameKeys.UnlockSkin(selected_core.id, selected_skin);
			GameKeys.SetPlayerCredits( -selected_core.skinPrices[selected_skin], false);
			
			SelectSkin();
		}else{
			NotEnoughCredits();
		}
	}
	
	void CheckPurchase(){
		// The popup names the part by its id in upper case. Confirming calls BuyPart.
		PopupManager.instance.Show(string.Format(Localization.Get("purchase_confirmation"), currentSelection.id.ToUpper() , currentSelection.price.ToString()),new PopupManager.ButtonAction(BuyPart) , Localization.Get("confirm"),null, Localization.Get("cancel"));
	}
	
	void BuyPart(){
		if(GameKeys.GetPlayerCredits() >= currentSelection.price){
			// Adds the part name to the persistent inventory for the current category, then
			// SelectPart equips it at the current index.
			BattlebotUtils.AddToBotInventory(currentSelection.name,selection);
			GameKeys.SetPlayerCredits( -currentSelection.price, false);
			
			SelectPart();
			AudioManager.instance.PlaySound(gameObject, null,soundConfirm,0,false,false);
			
		}else{
			NotEnoughCredits();
		}
	}
	
	public void NotEnoughCredits(){
		AudioManager.instance.PlaySound(gameObject, null,soundCancel,0,false,false);
		// Besides OK, the popup has a second button labelled "+KPS" that opens the currency offer
		// screen.
		PopupManager.instance.Show(Localization.Get("not_enough_credits"),null,Localization.Get("ok"),new PopupManager.ButtonAction(CurrencyOfferUI.instance.Show), "+KPS");
	}
	
	/// <summary>
	/// Commits the part at the current index. ViewPart applies it, clearing viewingPiece means the
	/// next ViewPart takes a fresh snapshot instead of rolling back, and CacheSelection makes this
	/// build the committed one. The lists are then rebuilt so equipped items drop out of them.
	/// </summary>
	public void SelectPart(){
		Debug.Log("Select Part");
		ViewPart();
		viewingPiece = false;
		//Cache status
		CacheSelection();
		

		UpdatePieceDisplay();
		UpdateBotInformation();
		RefreshWeaponInventory();
		RefreshEngineInventory();
	}
	
	public void RemovePart(){
		// Only the movement system and the weapon in the current slot can be removed. The core
		// cannot be removed, and the other categories do nothing. CacheSelection afterwards needs
		// every required part to still be set.
		switch(selection){
			case BattlebotUtils.BotPartType.core:
				//Can't remove core silly!
				break;
			case BattlebotUtils.BotPartType.movement:
				if(selected_core){
					selected_core.DestroyMovementSystem();
					selected_movement_system = null;
				}
				break;
			case BattlebotUtils.BotPartType.active_piece:
			
				
				if(selected_core){
					//Dissassemble current piece if you are overriding a piece in the slot
					selected_core.DestroyActiveSlotPiece(current_active_slot);
					selected_active_pieces[current_active_slot] = null;
					
					RefreshWeaponInventory();
				}
				break;
				
			case BattlebotUtils.BotPartType.passive_piece:
				
				break;
			
			case BattlebotUtils.BotPartType.battery:
				
				break;
				
			case BattlebotUtils.BotPartType.generator:
				
				break;
			case BattlebotUtils.BotPartType.armor:
				
				break;
			}
			
		CacheSelection();
		UpdateBotInformation();
		UpdatePieceDisplay();
	}
	
	private void UpdatePieceDisplay(){
		UpdatePieceDisplay(currentSelection, selection);
	}
	
	/// <summary>
	/// Redraws the detail panel for the given category. For each listed case, currentSelection is
	/// reassigned from the list matching selectionType at current_inventory_selection, so piece is
	/// only used for the starting weight. Does nothing before the bot is initialized.
	/// </summary>
	private void UpdatePieceDisplay(BotComponent piece, BattlebotUtils.BotPartType selectionType){
		if(!initialized_battlebot){
			return;
		}
		
		int index = 0;
		float value =piece.weight;
		
		Vector3 scale;
		
		
		switch(selectionType){
		case BattlebotUtils.BotPartType.core:
			
			currentSelection = store_cores[current_inventory_selection].GetComponent<BotComponent>();
			value = currentSelection.weight;
			
			// Every row is hidden first, then rows are filled from index 0 upward, so stats the
			// part lacks leave no stale rows.
			for(int i=0; i < coreAttributeNames.Length; i++){
				coreAttributeNames[i].enabled = false;
				coreAttributeValues[i].enabled = false;
				coreAttributeBars[i].gameObject.SetActive(false);
			}
		
			//Health
			coreAttributeNames[index].enabled = true;
			coreAttributeNames[index].text = Localization.Get("hp");
			coreAttributeValues[index].enabled = true;
			coreAttributeValues[index].text = store_cores[current_inventory_selection].health.ToString();
			coreAttributeBars[index].gameObject.SetActive(true);
			// Each bar is the value divided by its game maximum. Health 300 with a maximum of 600
			// gives 0.5.
			coreAttributeBars[index].value = store_cores[current_inventory_selection].health / GameConstants.maximumBotHP;
											
			index ++;
			
			// Counts non-null slot entries on the store core, locked or not, out of 5. Three slots
			// give 0.6.
			int availableSlots = 0;
			
			for(int i = 0; i < store_cores[current_inventory_selection].activePieceSlots.Count; i++){
				if(store_cores[current_inventory_selection].activePieceSlots[i] != null){
					availableSlots ++;
				}
			}
			
			coreAttributeNames[index].enabled = true;
			coreAttributeNames[index].text = Localization.Get("slots");
			coreAttributeValues[index].enabled = true;
			coreAttributeValues[index].text = availableSlots.ToString();
			coreAttributeBars[index].gameObject.SetActive(true);
			coreAttributeBars[index].value = availableSlots / 5f;
											
			index++;
			
			coreAttributeNames[index].enabled = true;
			coreAttributeNames[index].text = Localization.Get("weight");
			coreAttributeValues[index].enabled = true;
			coreAttributeValues[index].text = value.ToString();
			coreAttributeBars[index].gameObject.SetActive(true);
			coreAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
											
			index++;
			
			if(string.IsNullOrEmpty(currentSelection.teamID)){
				teamLogo.gameObject.SetActive(false);
			}else{
				teamLogo.gameObject.SetActive(true);
				// The logo is reloaded from Resources/TeamLogos only when the texture name differs
				// from the team id. This expects teamLogo to already hold a texture.
				if(teamLogo.mainTexture.name != currentSelection.teamID){
					teamLogo.mainTexture = Resources.Load<Texture2D>("TeamLogos/" + currentSelection.teamID);
				}
			}
		
			break;
			
			
		case BattlebotUtils.BotPartType.movement:
			
			for(int i=0; i < coreAttributeNames.Length; i++){
				coreAttributeNames[i].enabled = false;
				coreAttributeValues[i].enabled = false;
				coreAttributeBars[i].gameObject.SetActive(false);
			}
			
			currentSelection = store_movement_systems[current_inventory_selection].GetComponent<BotComponent>();
			
			coreAttributeNames[index].enabled = true;
			coreAttributeNames[index].text = Localization.Get("speed");
			coreAttributeValues[index].enabled = true;
			coreAttributeValues[index].text = store_movement_systems[current_inventory_selection].topSpeed.ToString();
			coreAttributeBars[index].gameObject.SetActive(true);
			coreAttributeBars[index].value = store_movement_systems[current_inventory_selection].topSpeed / GameConstants.maximumBotSpeed;
			index ++;
			
			coreAttributeNames[index].enabled = true;
			coreAttributeNames[index].text = Localization.Get("load");
			coreAttributeValues[index].enabled = true;
			coreAttributeValues[index].text = store_movement_systems[current_inventory_selection].weightCapacity.ToString();
			coreAttributeBars[index].gameObject.SetActive(true);
			// The load bar is scaled against twice the maximum piece weight.
			coreAttributeBars[index].value = store_movement_systems[current_inventory_selection].weightCapacity / (GameConstants.maximumPieceWeight * 2);
			index ++;
			
			break;
			
		case BattlebotUtils.BotPartType.active_piece:
			//Off - Off sync animation
			weaponAttributeNames[0].cachedTransform.parent.gameObject.SetActive(true);	
			
			for(int i=0; i < weaponAttributeNames.Length; i++){
				weaponAttributeNames[i].enabled = false;
				weaponAttributeValues[i].enabled = false;
				weaponAttributeBars[i].gameObject.SetActive(false);
			}
			
			
			currentSelection = inventory_active_pieces[current_inventory_selection].GetComponent<BotComponent>();
			value = currentSelection.weight;
			
			// Damage is impact plus continuous damage per interval plus explosion. Impact 10,
			// continuous 5 every 0.5 and explosion 0 give 10 + 5 × 2 = 20. UpdateBotInformation
			// and UpdateShopDisplay use the same formula.
			float damage = 0;
			damage += inventory_active_pieces[current_inventory_selection].impactDamage;
			if(inventory_active_pieces[current_inventory_selection].continuousDamage != 0){
				damage += inventory_active_pieces[current_inventory_selection].continuousDamage * (1 / inventory_active_pieces[current_inventory_selection].continuousDamageInterval);
			}
			
			damage += inventory_active_pieces[current_inventory_selection].explosionDamage;
			
			weaponAttributeNames[index].enabled = true;
			weaponAttributeNames[index].text = Localization.Get("damage");
			weaponAttributeValues[index].enabled = true;
			weaponAttributeValues[index].text = damage.ToString();
			weaponAttributeBars[index].gameObject.SetActive(true);
			weaponAttributeBars[index].value = damage / GameConstants.maximumWeaponDamage;
			index ++;
			
			if(inventory_active_pieces[current_inventory_selection].impulseForce != 0){
				weaponAttributeNames[index].enabled = true;
				weaponAttributeNames[index].text = Localization.Get("impulse");
				weaponAttributeValues[index].enabled = true;
				// The text shows impulse divided by 1000, so 25000 reads as 25. The bar uses the
				// raw value.
				weaponAttributeValues[index].text = (inventory_active_pieces[current_inventory_selection].impulseForce / 1000).ToString();
				weaponAttributeBars[index].gameObject.SetActive(true);
				weaponAttributeBars[index].value = inventory_active_pieces[current_inventory_selection].impulseForce / GameConstants.maximumWeaponImpulse;
				index ++;
			}
			
			if(inventory_active_pieces[current_inventory_selection].totalProjectiles > 0){
				weaponAttributeNames[index].enabled = true;
				weaponAttributeNames[index].text = Localization.Get("projectiles");
				weaponAttributeValues[index].enabled = true;
				weaponAttributeValues[index].text = inventory_active_pieces[current_inventory_selection].totalProjectiles.ToString();
				weaponAttributeBars[index].gameObject.SetActive(true);
				// The cast keeps the division from being integer division, so 3 projectiles out of
				// a maximum of 10 give 0.3 instead of 0.
				weaponAttributeBars[index].value = (float)inventory_active_pieces[current_inventory_selection].totalProjectiles / GameConstants.maximumWeaponProjectiles;
				index ++;
			}
			
			// The weight row is added only if damage, impulse and projectiles have not already
			// used every row.
			if(index < weaponAttributeNames.Length){
				weaponAttributeNames[index].enabled = true;
				weaponAttributeNames[index].text = Localization.Get("weight");
				weaponAttributeValues[index].enabled = true;
				weaponAttributeValues[index].text = value.ToString();
				weaponAttributeBars[index].gameObject.SetActive(true);
				weaponAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
				index ++;
			}
			
			// MakePixelPerfect resizes the sprite to its native size, so the previous scale is
			// saved and put back.
			scale = spriteWeaponIcon.cachedTransform.localScale;
			spriteWeaponIcon.spriteName = inventory_active_pieces[current_inventory_selection].iconID;
			spriteWeaponIcon.MakePixelPerfect();
			spriteWeaponIcon.cachedTransform.localScale = scale;
			
			break;
			
			case BattlebotUtils.BotPartType.passive_piece:
			
			currentSelection = inventory_passive_pieces[current_inventory_selection].GetComponent<BotComponent>();
			
			break;
			case BattlebotUtils.BotPartType.battery:
			
			// The engine stat group is switched on only when it is off.
			if(!engineAttributeNames[0].cachedTransform.parent.gameObject.activeSelf){
				engineAttributeNames[0].cachedTransform.parent.gameObject.SetActive(true);	
			}
			
			for(int i=0; i < engineAttributeNames.Length; i++){
				engineAttributeNames[i].enabled = false;
				engineAttributeValues[i].enabled = false;
				engineAttributeBars[i].gameObject.SetActive(false);
			}
			
			currentSelection = inventory_batteries[current_inventory_selection].GetComponent<BotComponent>();
			value = currentSelection.weight;
			
			engineAttributeNames[index].enabled = true;
			engineAttributeNames[index].text = Localization.Get("energy");
			engineAttributeValues[index].enabled = true;
			engineAttributeValues[index].text = inventory_batteries[current_inventory_selection].capacity.ToString();
			engineAttributeBars[index].gameObject.SetActive(true);
			engineAttributeBars[index].value = inventory_batteries[current_inventory_selection].capacity / GameConstants.maximumBotBattery;
			index ++;
			
			engineAttributeNames[index].enabled = true;
			engineAttributeNames[index].text = Localization.Get("weight");
			engineAttributeValues[index].enabled = true;
			engineAttributeValues[index].text = value.ToString();
			engineAttributeBars[index].gameObject.SetActive(true);
			engineAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
			index ++;
			
			scale = spriteEngineIcon.cachedTransform.localScale;
			spriteEngineIcon.spriteName = inventory_batteries[current_inventory_selection].iconID;
			spriteEngineIcon.MakePixelPerfect();
			spriteEngineIcon.cachedTransform.localScale = scale;
			
			break;
			
			case BattlebotUtils.BotPartType.generator:
			
			//Off - Off sync animation
			if(!engineAttributeNames[0].cachedTransform.parent.gameObject.activeSelf){
				engineAttributeNames[0].cachedTransform.parent.gameObject.SetActive(true);	
			}
			
			for(int i=0; i < engineAttributeNames.Length; i++){
				engineAttributeNames[i].enabled = false;
				engineAttributeValues[i].enabled = false;
				engineAttributeBars[i].gameObject.SetActive(false);
			}
			
			currentSelection = inventory_generators[current_inventory_selection].GetComponent<BotComponent>();
			value = currentSelection.weight;
			
			engineAttributeNames[index].enabled = true;
			engineAttributeNames[index].text = Localization.Get("generation");
			engineAttributeValues[index].enabled = true;
			engineAttributeValues[index].text = inventory_generators[current_inventory_selection].generationFactor.ToString();
			engineAttributeBars[index].gameObject.SetActive(true);
			engineAttributeBars[index].value = inventory_generators[current_inventory_selection].generationFactor / GameConstants.maximumBotGenerator;
			index ++;
			
			engineAttributeNames[index].enabled = true;
			engineAttributeNames[index].text = Localization.Get("weight");
			engineAttributeValues[index].enabled = true;
			engineAttributeValues[index].text = value.ToString();
			engineAttributeBars[index].gameObject.SetActive(true);
			engineAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
			index ++;
			
			scale = spriteEngineIcon.cachedTransform.localScale;
			spriteEngineIcon.spriteName = inventory_generators[current_inventory_selection].iconID;
			spriteEngineIcon.MakePixelPerfect();
			spriteEngineIcon.cachedTransform.localScale = scale;
			
			break;
			
			case BattlebotUtils.BotPartType.armor:
			
			break;
			
		}
		
		// Each slot icon shows the equipped weapon's sprite and is hidden for empty slots.
		for(int i=0;i<slotIcons.Length;i++){
			if(selected_active_pieces[i] != null){
				slotIcons[i].enabled = true;
				slotIcons[i].spriteName = selected_active_pieces[i].iconID;
				slotIcons[i].MakePixelPerfect();
			}else{
				slotIcons[i].enabled = false;
			}
		}
		
		labelPieceName.text = currentSelection.id.ToUpper();
		labelWeaponName.text = labelPieceName.text;
		labelEngineName.text = labelPieceName.text;
		
		
		// Because && binds tighter than ||, this reads as two cases: the committed core without an
		// upgrade, or the committed movement system without an upgrade. In both the button says
		// "selected".
		if(selection == BattlebotUtils.BotPartType.core && currentSelection.name == cached_bot_information.Core && string.IsNullOrEmpty(currentSelection.upgradedPieceName)
			|| selection == BattlebotUtils.BotPartType.movement && currentSelection.name == cached_bot_information.MovementSystem && string.IsNullOrEmpty(selected_movement_system.upgradedPieceName) ){
			labelButtonBuyEquip.text = Localization.Get("selected");
		}else{
			// An owned part shows "upgrade" if it is the committed core or movement system and has
			// an upgrade, and "equip" otherwise. An unowned part shows "upgrade" under the same
			// committed-and-upgradable test, and "buy" otherwise.
			int amount = BattlebotUtils.CheckInBotInventory(currentSelection.name, selection, cached_bot_information);
			
			
			if(amount > 0){
				
				//has Upgrade
				if(selection == BattlebotUtils.BotPartType.core && currentSelection.name == cached_bot_information.Core && !string.IsNullOrEmpty(currentSelection.upgradedPieceName)) {
					labelButtonBuyEquip.text = Localization.Get("upgrade");
				}else if(selection == BattlebotUtils.BotPartType.movement && currentSelection.name == cached_bot_information.MovementSystem && !string.IsNullOrEmpty(selected_movement_system.upgradedPieceName)){
					labelButtonBuyEquip.text = Localization.Get("upgrade");
				}else{
					//Owned
					labelButtonBuyEquip.text = Localization.Get("equip");
				}
			}else if(selection == BattlebotUtils.BotPartType.core && currentSelection.name == cached_bot_information.Core && !string.IsNullOrEmpty(currentSelection.upgradedPieceName)) {
				//has Upgrade
				labelButtonBuyEquip.text = Localization.Get("upgrade");
			}else if(selection == BattlebotUtils.BotPartType.movement && currentSelection.name == cached_bot_information.MovementSystem && !string.IsNullOrEmpty(selected_movement_system.upgradedPieceName)){
				labelButtonBuyEquip.text = Localization.Get("upgrade");
			}else{
				labelButtonBuyEquip.text = Localization.Get("buy");
			}
		}
		
		// The physics freeze and activation are applied to the list entry itself, which for store
		// and inventory lists is the prefab component.
		Rigidbody body = currentSelection.rigidbody;
		if(body){
			body.constraints = RigidbodyConstraints.FreezeAll;
		}
		
		
		currentSelection.gameObject.SetActive(true);
		
		if(string.IsNullOrEmpty(currentSelection.upgradedPieceName)){
			buttonUpgrade.SetActive(false);
		}else{
			buttonUpgrade.SetActive(true);
		}
		
		// Inventory mode shows the sell buttons and hides the shop buy buttons. UpdateShopDisplay
		// does the reverse.
		buttonSell.SetActive(true);
		
		buttonSellEngine.SetActive(true);
		buttonBuyShopEngine.SetActive(false);
		buttonBuyShopWeapons.SetActive(false);
	}

	
	/// <summary>
	/// Sums the stats of the whole assembled bot into two parallel sets of labels and bars. The
	/// second set is coloured against the previous call. Row 5 is not written here. The totals are
	/// also published to TournmentManager when an instance exists.
	/// </summary>
	public void UpdateBotInformation(){
		if(!initialized_battlebot){
			return;
		}
		float healthValue = 0;
		float damageValue = 0;
		float speedValue = 0;
		float batteryValue = 0;
		float generatorValue = 0;
		float armorValue = 0;
		
		float weight = selected_core.weightTotal;
		
		healthValue = selected_core.health;
		
		
		float loadAttribute;
		
		// Load is total weight over movement capacity, or 0 without a movement system. Weight 120
		// over capacity 100 gives 1.2.
		loadAttribute = selected_movement_system != null ? weight / selected_movement_system.weightCapacity : 0;
		
		if(selected_movement_system != null){
			// Speed is topSpeed times the core's speedFactor. When load is over 1 it is multiplied
			// again by overweightSpeedValue.
			speedValue = (selected_movement_system.topSpeed) * selected_core.speedFactor;
			if(loadAttribute > 1){
				speedValue *= selected_movement_system.overweightSpeedValue;
			}
		}
		
		if(selected_battery != null){
			batteryValue = selected_battery.capacity;
		}
		
		if(selected_generator != null){
			generatorValue = selected_generator.generationFactor;
		}
		
		
		// Adds up damage for every equipped weapon with the same formula as the weapon panel.
		for(int i= 0; i<selected_active_pieces.Length; i++){
			if(selected_active_pieces[i] != null){
				
				damageValue += selected_active_pieces[i].impactDamage;
				if(selected_active_pieces[i].continuousDamage != 0){
					damageValue += selected_active_pieces[i].continuousDamage * (1 / selected_active_pieces[i].continuousDamageInterval);
				}
				
				damageValue += selected_active_pieces[i].explosionDamage;
			}
		}
		
		
		botAttributeValues[0].text = healthValue.ToString();
		botAttributeBars[0].value = healthValue / GameConstants.maximumBotHP;
		
		botAttributeBars2[0].value = botAttributeBars[0].value;
		botAttributeValues2[0].text = botAttributeValues[0].text;

		// A higher value than last time turns green, a lower one red, and an equal one white.
		if(cached_hp != 0){
			if(cached_hp < healthValue){
				botAttributeValues2[0].color = Color.green;
			}else if (cached_hp > healthValue){
				botAttributeValues2[0].color = Color.red;
			}else{
				botAttributeValues2[0].color = Color.white;
			}
		}
		
		botAttributeValues[1].text = damageValue.ToString();
		botAttributeBars[1].value = damageValue / GameConstants.maximumBotDamage;
		botAttributeBars2[1].value = botAttributeBars[1].value;
		botAttributeValues2[1].text = botAttributeValues[1].text;
		
		if(cached_damage != 0){
			if(cached_damage < damageValue){
				botAttributeValues2[1].color = Color.green;
			}else if (cached_damage > damageValue){
				botAttributeValues2[1].color = Color.red;
			}else{
				botAttributeValues2[1].color = Color.white;
			}
		}
		
		botAttributeValues[2].text = speedValue.ToString();
		botAttributeBars[2].value = speedValue / GameConstants.maximumBotSpeed;
		botAttributeBars2[2].value = botAttributeBars[2].value;
		botAttributeValues2[2].text = botAttributeValues[2].text;
		
		if(cached_speed != 0){
			if(cached_speed < speedValue){
				botAttributeValues2[2].color = Color.green;
			}else if (cached_speed > speedValue){
				botAttributeValues2[2].color = Color.red;
			}else{
				botAttributeValues2[2].color = Color.white;
			}
		}
		
		botAttributeValues[3].text = batteryValue.ToString();
		botAttributeBars[3].value = batteryValue / GameConstants.maximumBotBattery;
		botAttributeBars2[3].value = botAttributeBars[3].value;
		botAttributeValues2[3].text = botAttributeValues[3].text;

		if(cached_battery != 0){
			if(cached_battery < batteryValue){
				botAttributeValues2[3].color = Color.green;
			}else if (cached_battery > batteryValue){
				botAttributeValues2[3].color = Color.red;
			}else{
				botAttributeValues2[3].color = Color.white;
			}
		}
		
		botAttributeValues[4].text = generatorValue.ToString();
		botAttributeBars[4].value = generatorValue / GameConstants.maximumBotGenerator;
		botAttributeBars2[4].value = botAttributeBars[4].value;
		botAttributeValues2[4].text = botAttributeValues[4].text;

		if(cached_generator != 0){
			if(cached_generator < generatorValue){
				botAttributeValues2[4].color = Color.green;
			}else if (cached_generator > generatorValue){
				botAttributeValues2[4].color = Color.red;
			}else{
				botAttributeValues2[4].color = Color.white;
			}
		}
		
		// Over capacity, the load bar switches to invalidStatusColor and is clamped to a full bar.
		// For load 1.2 it shows 1 in red.
		if(loadAttribute > 1){
			botAttributeBars[6].foregroundWidget.color = invalidStatusColor;
		}else{
			botAttributeBars[6].foregroundWidget.color = defaultStatusColor;
		}
		
		botAttributeBars[6].value = Mathf.Clamp01(loadAttribute);
		
		botAttributeBars2[6].value = botAttributeBars[6].value;
		botAttributeBars2[6].foregroundWidget.color = botAttributeBars[6].foregroundWidget.color;

		// The weight colours are reversed from the other stats: a lighter bot turns green and a
		// heavier one red.
		if(cached_weight != 0){
			if(cached_weight > weight){
				botAttributeValues2[6].color = Color.green;
			}else if (cached_weight < weight){
				botAttributeValues2[6].color = Color.red;
			}else{
				botAttributeValues2[6].color = Color.white;
			}
		}

		botAttributeValues[6].text = weight.ToString();
		botAttributeValues2[6].text = botAttributeValues[6].text;
		
		if(TournmentManager.instance){
			TournmentManager.instance.currentPlayerBotWeight = selected_core.weightTotal;	
			TournmentManager.instance.currentPlayerBotDamage = damageValue;
		}

		// Kept as the baseline for the next call's colour comparison.
		cached_hp = healthValue;
		cached_damage = damageValue;
		cached_weight = weight;
		cached_battery = batteryValue;
		cached_generator = generatorValue;
		cached_speed = speedValue;
		cached_armor = armorValue;
		
		UpdateSlotSymbols();
	}
	
	/// <summary>
	/// Only moves the shown entry; it does not preview it. With a length of 4, index 3 wraps to 0.
	/// </summary>
	public void OnStoreNext(){
		if(viewingPiece){
			LoadFromCache();
		}
		current_inventory_selection ++;
		if(current_inventory_selection >= current_inventory_selection_length){
			current_inventory_selection = 0;
		}
		UpdatePieceDisplay();
	}
	
	/// <summary>
	/// Index 0 wraps to length − 1. With an empty list that is −1.
	/// </summary>
	public void OnStoreBack(){
		if(viewingPiece){
			LoadFromCache();
		}
		current_inventory_selection --;
		if(current_inventory_selection < 0){
			current_inventory_selection = current_inventory_selection_length -1;
		}
		UpdatePieceDisplay();
	}
	
	/// <summary>
	/// Any preview is rolled back before the slot moves. If there was one, the part is previewed
	/// again in the new slot.
	/// </summary>
	public void OnSlotNext(){
		bool preview = viewingPiece;
		if(viewingPiece){
			LoadFromCache();
		}
		if(selection == BattlebotUtils.BotPartType.active_piece){
			OnActiveSlotNext();
		}else if(selection == BattlebotUtils.BotPartType.passive_piece){
			OnPassiveSlotNext();
		}
		if(preview){
			ViewPart();	
		}
	}
	
	public void OnSlotBack(){
		if(selection == BattlebotUtils.BotPartType.active_piece){
			OnActiveSlotBack();
		}else if(selection == BattlebotUtils.BotPartType.passive_piece){
			OnPassiveSlotBack();
		}
	}
	
	/// <summary>
	/// Steps forward to the next slot that has a non-null entry, wrapping at 5. The core needs an
	/// entry at each of the five indices and at least one non-null one.
	/// </summary>
	public void OnActiveSlotNext(){
		
		current_active_slot ++;
		if(current_active_slot >= selected_active_pieces.Length){
			current_active_slot = 0;
		}
		
		//Check if the core has the required slots
		while(selected_core.activePieceSlots[current_active_slot] == null){
			current_active_slot++;
			if(current_active_slot >= selected_active_pieces.Length){
				current_active_slot = 0;
			}
		}
		
		
			
		OnSelectActiveSlot(current_active_slot);
	
	}
	
	/// <summary>
	/// Mirrors OnActiveSlotNext, stepping backward and wrapping from 0 to 4.
	/// </summary>
	public void OnActiveSlotBack(){
		current_active_slot --;
		if(current_active_slot < 0){
			current_active_slot = selected_active_pieces.Length-1;
		}
		
		//Check if the core has the required slots
		while(selected_core.activePieceSlots[current_active_slot] == null){
			current_active_slot--;
			if(current_active_slot < 0){
				current_active_slot = selected_active_pieces.Length-1;
			}
		}
		
		OnSelectActiveSlot(current_active_slot);
	}
	
	/// <summary>
	/// Buys the slot last stored in current_active_slot, which OnClickActiveSlot sets before
	/// opening the popup, for the current core id.
	/// </summary>
	private void OnBuySlot(){
		if(GameKeys.GetPlayerCredits() >= GameConstants.slotPrice){
			GameKeys.SetCoreAvailableSlot(selected_core.id, current_active_slot);
			GameKeys.SetPlayerCredits(-GameConstants.slotPrice, false );
			UpdateSlotSymbols();
		}else{
			NotEnoughCredits();
		}
	}
	
	/// <summary>
	/// Turns off the continuous rotation and tweens once, over 0.6 seconds, from the current angles
	/// to the slot's Y angle.
	/// </summary>
	private void RotateToSlot(int index){
		displayBotPosition.GetComponent<AutoRotate>().enabled = false;
		TweenRotation tRot = displayBotPosition.GetComponent<TweenRotation>();
		tRot.style = UITweener.Style.Once;
		tRot.duration = 0.6f;
		tRot.from = displayBotPosition.eulerAngles;
		tRot.to = new Vector3(0,m_slotAngles[index],0);
		tRot.ResetToBeginning();
		tRot.PlayForward();
	}
	
	/// <summary>
	/// Replaces auto-rotation with a slow ping-pong tween on the Y axis between 146 and 150
	/// degrees, each pass taking 5 seconds.
	/// </summary>
	private void MenuRotation(){
		displayBotPosition.GetComponent<AutoRotate>().enabled = false;
		TweenRotation tRot = displayBotPosition.GetComponent<TweenRotation>();
		tRot.style = UITweener.Style.PingPong;
		tRot.duration = 5.0f;
		tRot.from = new Vector3(0,146,0);
		tRot.to = new Vector3(0,150,0);
		tRot.ResetToBeginning();
		tRot.PlayForward();
	}
	
	/// <summary>
	/// Stops the tween and hands rotation back to the AutoRotate component.
	/// </summary>
	private void AutoRotate(){
		TweenRotation tRot = displayBotPosition.GetComponent<TweenRotation>();
		tRot.enabled = false;
		displayBotPosition.GetComponent<AutoRotate>().enabled = true;
	}
	
	public void OnClickActiveSlot(int index){
		// A locked slot opens the activation offer. The index is stored so OnBuySlot knows which
		// slot to buy.
		if(selected_core != null && !selected_core.CheckSlotAvailable(index)){
			PopupManager.instance.Show(string.Format(Localization.Get("activate_slot"), GameConstants.slotPrice),new PopupManager.ButtonAction(OnBuySlot),Localization.Get("activate"),null, Localization.Get("cancel")); 
			current_active_slot = index;
			return;
		}
		
		
		if(selection != BattlebotUtils.BotPartType.active_piece){
			current_active_slot = index;
			SetSelectionType((int)BattlebotUtils.BotPartType.active_piece);	
		}
		
		//Select Compatible item
		for(int i = 0; i<weaponWidgets.Count; i++){
			if(weaponWidgets[i].gameObject.activeSelf){
				
				if(selected_active_pieces[current_active_slot] != null){
					if(weaponWidgets[i].prefabName.Equals(selected_active_pieces[current_active_slot].name)){
						UINavigationHelper.instance.SelectObject(weaponWidgets[i].gameObject);
					}
				}else{
					UINavigationHelper.instance.SelectObject(weaponWidgets[i].gameObject);
					break;
				}
				
				
			}
		}
		
		OnSelectActiveSlot(index);
	}
	
	/// <summary>
	/// Makes index the current slot, turns the bot toward it, and points the detail panel at the
	/// first inventory weapon with the equipped piece's name. The weapon list is then rebuilt for
	/// this slot's position rules.
	/// </summary>
	public void OnSelectActiveSlot(int index){
		
		if(selection != BattlebotUtils.BotPartType.active_piece){
			SetSelectionType((int)BattlebotUtils.BotPartType.active_piece);
		}
		
		current_active_slot = index;
		RotateToSlot(index);
		UpdateSlotSymbols();
		
		
		if(selected_active_pieces[current_active_slot] != null){
			for(int i = 0; i< inventory_active_pieces.Count; i++){
				if(selected_active_pieces[current_active_slot].name == inventory_active_pieces[i].name){
					current_inventory_selection = i;
					UpdatePieceDisplay();
					break;
				}
			}
		}
		
		RefreshWeaponInventory();
		ShowWeaponList();
		
		if(selected_active_pieces[index] == null){
			weaponAttributeNames[0].cachedTransform.parent.gameObject.SetActive(false);
		}else{
			weaponAttributeNames[0].cachedTransform.parent.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Wraps the passive slot within the five-entry array.
	/// </summary>
	public void OnPassiveSlotNext(){
		current_passive_slot ++;
		if(current_passive_slot >= selected_passive_pieces.Length){
			current_passive_slot = 0;
		}
	}
	
	public void OnPassiveSlotBack(){
		current_passive_slot --;
		if(current_passive_slot < 0){
			current_passive_slot = selected_passive_pieces.Length-1;
		}
	}
	
	/// <summary>
	/// Switches the category being edited. Choosing the current category again only moves panel 2
	/// back to panel 0. Any preview is rolled back, and the weapon category is refused on cores
	/// that cannot customize weapons. The index restarts at 0, or at the equipped part for core and
	/// movement. The function ends with ResetSkin, so selected_core must be set.
	/// </summary>
	public void SetSelectionType(int type){
		
		BattlebotUtils.BotPartType value = (BattlebotUtils.BotPartType)type; 
		
		if(selection == value ){
			if(current_panel == 2){
				BackgroundManager.instance.SelectBackground(1);
				SetPanel(0);
				ShowCategoryButtons(true);
			}
			return;
		}
		
		if(viewingPiece){
			LoadFromCache();
		}
		if(initialized_battlebot){
			if(!selected_core.canCustomizeWeapons && value == BattlebotUtils.BotPartType.active_piece){
				PopupManager.instance.Show(Localization.Get("bot_not_customizable"),null,Localization.Get("ok"), null, string.Empty);
				// Falls back to the core category through a recursive call, which does the full
				// core setup.
				SetSelectionType((int)BattlebotUtils.BotPartType.core);
				return;
			}
		}

		selection = value;
		
		groupSlotButtons.SetActive(false);
		
		
		// Any list index from the previous category is meaningless here, so it restarts at 0
		// before the cases below.
		current_inventory_selection = 0;
		
		TurnTopViewDisplay(false);
		
		TurnPreviewDisplay(false);
				
		AutoRotate autorotate = displayBotPosition.GetComponent<AutoRotate>();
		autorotate.enabled = true;
		
		displayBotPosition.eulerAngles = new Vector3(0,160,0);
		
		switch (selection){
			case BattlebotUtils.BotPartType.core:
					
					//Set current on store to current set
					if(selected_core != null){
						for(int i=0;i<store_cores.Count;i++){
							// The equipped core is found by id, so an upgraded core still matches
							// its store entry.
							if(store_cores[i].id == selected_core.id){
								current_inventory_selection = i;
								break;
							}
						}
					}
					
					// Panels, backgrounds and cameras are changed only after initialization, so
					// LoadBattlebot's step-by-step rebuild does not drive the UI.
					if(initialized_battlebot){
						
						SetPanel(0);
						current_inventory_selection_length = store_cores.Count;
						ShowCategoryButtons(true);
						
						BackgroundManager.instance.SelectBackground(1);
						TurnDisplay(true);
					}
					
					groupSlotButtons.SetActive(true);
					
					currentSelection = store_cores[current_inventory_selection].GetComponent<BotComponent>();
					
					ShowCategoryButtons(true);
					AutoRotate();
					break;
			case BattlebotUtils.BotPartType.movement:
					
					//Set current on store to current set
					if(selected_movement_system != null){
						for(int i=0;i<store_movement_systems.Count;i++){
							if(store_movement_systems[i].name == selected_movement_system.name){
								current_inventory_selection = i;
								break;
							}
						}
					}
				
					
					if(initialized_battlebot){
						BackgroundManager.instance.SelectBackground(1);
						SetPanel(0);
						ShowCategoryButtons(true);
						
						TurnDisplay(true);
					}
					
					current_inventory_selection_length = store_movement_systems.Count;
					
					currentSelection = store_movement_systems[current_inventory_selection].GetComponent<BotComponent>();
					AutoRotate();
					break;
			case BattlebotUtils.BotPartType.active_piece:
				
					if(initialized_battlebot){
						BackgroundManager.instance.SelectBackground(4);
						
						SetPanel(1);
						
						ShowWeaponList();
						
						TurnDisplay(false);

						TurnTopViewDisplay(true);
						
						TurnPreviewDisplay(true);
						
					}
					
					current_inventory_selection_length = inventory_active_pieces.Count;
					
					groupSlotButtons.SetActive(true);

					UpdateSlotSymbols();
					
					// Guards against an empty weapon inventory. Without it, currentSelection keeps
					// the previous category's part.
					if(inventory_active_pieces.Count > 0){
						currentSelection = inventory_active_pieces[current_inventory_selection].GetComponent<BotComponent>();
					}
				
					RefreshWeaponInventory();
				
					RotateToSlot(current_active_slot);
				
					break;
				
				case BattlebotUtils.BotPartType.passive_piece:
					
					break;
					
				case BattlebotUtils.BotPartType.battery:
					
					if(initialized_battlebot){
						BackgroundManager.instance.SelectBackground(1);
						SetPanel(2);
						ShowEngineList();
					}
					
					current_inventory_selection_length = inventory_batteries.Count;
					// The rotation is set to zero here and AutoRotate re-enables it below, so the
					// net effect is auto-rotation starting from a zero angle.
					autorotate.enabled = false;
					displayBotPosition.eulerAngles = Vector3.zero;
					groupSlotButtons.SetActive(true);
					
					RefreshEngineInventory();

					AutoRotate();
					break;
					
				case BattlebotUtils.BotPartType.generator:
						if(initialized_battlebot){
							BackgroundManager.instance.SelectBackground(1);

							SetPanel(2);
							ShowEngineList();
						}
						current_inventory_selection_length = inventory_generators.Count;
						autorotate.enabled = false;
						displayBotPosition.eulerAngles = Vector3.zero;
						groupSlotButtons.SetActive(true);
						
						RefreshEngineInventory();
					
						AutoRotate();
					break;
					
				case BattlebotUtils.BotPartType.armor:
						autorotate.enabled = false;
						
					break;
					
				default:
					break;
			}
		
		
		// Freezes the selected entry's physics and activates it, the same as in
		// UpdatePieceDisplay.
		Rigidbody body = currentSelection.rigidbody;
		if(body){
			body.constraints = RigidbodyConstraints.FreezeAll;
		}
		currentSelection.gameObject.SetActive(true);
		
		ResetSkin();
		
		UpdatePieceDisplay();
	}
	
	private void ShowInformation(){
		if(PopupManager.instance){
			// Shows the part's description, looked up by its localization key.
			string name = currentSelection.descriptionID;
			PopupManager.instance.Show(Localization.Get(name),null,Localization.Get("ok"), null, string.Empty);
		}
	}
	
	public void ChangeName(){
		TextboxManager.instance.Open(Localization.Get("enter_name"), ConfirmName);
	}
	
	/// <summary>
	/// Sets every name label before saving, because SaveChanges reads the name from the first
	/// label. A blank name is kept until LoadBattlebot swaps it for the default.
	/// </summary>
	private void ConfirmName(string newName){
		for(int i=0;i<labelBotName.Length;i++){
			labelBotName[i].text = newName;
		}
		
		cached_bot_information.Name = newName;
		SaveChanges(false);
	}
	
	/// <summary>
	/// Does nothing when the part has no upgrade. Otherwise, confirming the popup runs
	/// UpgradePiece.
	/// </summary>
	public void CheckUpgrade(){
		//PopupConfirmation
		if(string.IsNullOrEmpty(currentSelection.upgradedPieceName)){
			return;
		}
		Debug.Log("CheckUpgrade");
		PopupManager.instance.Show(string.Format(Localization.Get("upgrade_confirmation"), currentSelection.id.ToUpper() , currentSelection.upgradePrice),new PopupManager.ButtonAction(UpgradePiece) , Localization.Get("upgrade"), null, Localization.Get("cancel"));
	}
	
	public void UpgradePiece(){
		UpgradePiece(currentSelection, selection);
	}
	
	/// <summary>
	/// Swaps a part for its upgraded prefab, loaded by upgradedPieceName, in the store or inventory
	/// list. The persistent inventory is updated and the upgrade price charged. selection is set to
	/// type for the duration, so SelectPart acts on that category, and restored at the end. In
	/// LiteMode, pieces at level 1 or above cannot be upgraded.
	/// </summary>
	public void UpgradePiece(BotComponent piece, BattlebotUtils.BotPartType type){
		
		if(GameConstants.LiteMode && piece.level >= 1){
			PopupManager.instance.Show(Localization.Get("trial_upgrade"),null,Localization.Get("ok"), null, string.Empty);
			return;
		}
		
		if(!string.IsNullOrEmpty(piece.upgradedPieceName)){
			
			//Save current selection
			BattlebotUtils.BotPartType lastSelection = selection;
			//Select current item type
			selection = type;
			
			
			
			if(GameKeys.GetPlayerCredits() >= piece.upgradePrice){
				// Stays 0 when no entry matches, so the first list entry is selected in that case.
				int found = 0;
				switch(type){
						case BattlebotUtils.BotPartType.core:
							if(selected_core != null){
								// The displayed core is destroyed, and SelectPart instantiates the
								// upgraded one from the replaced store entry.
								Destroy(selected_core.gameObject);
							}
							BotCore newCore = ((GameObject)Resources.Load(GameConstants.PATH_CORE + piece.upgradedPieceName)).GetComponent<BotCore>();
							for(int i=0;i<store_cores.Count;i++){
								if(store_cores[i].id == newCore.id){
									store_cores[i] = newCore;
									found = i;
									break;
								}
							}
							// The snapshot is updated first, so any rollback to the cache during
							// SelectPart rebuilds with the upgraded core.
							cached_bot_information.Core = newCore.name;
							current_inventory_selection = found;
							SelectPart();
							
							//Check if new skins are available base on victories;
							if(piece.id == "Mouz"){
								if(newCore.level == 1){
									RewardManager.instance.UnlockSkin(newCore.name, 1);
								}
								else if(newCore.level == 2){
									RewardManager.instance.UnlockSkin(newCore.name, 2);
								}
							}else{
								if(newCore.level == 2){
									RewardManager.instance.UnlockSkin(newCore.name, 1);
								}
								else if(newCore.level == 3){
									RewardManager.instance.UnlockSkin(newCore.name, 2);
								}
							}
							break;
						case BattlebotUtils.BotPartType.movement:
							BotMovementSystem newMovement = ((GameObject)Resources.Load(GameConstants.PATH_MOVEMENT_SYSTEM + piece.upgradedPieceName)).GetComponent<BotMovementSystem>();
							// The movement object is removed from the core only when the equipped
							// system has this id.
							if(selected_movement_system.id == piece.id){
								selected_core.DestroyMovementSystem();
							}
							for(int i=0;i<store_movement_systems.Count;i++){
								// Matching on both id and the old name replaces only this level,
								// leaving other entries with the same id alone.
								if(store_movement_systems[i].id == newMovement.id && store_movement_systems[i].name == piece.name){
									store_movement_systems[i] = newMovement;
									found = i;
									break;
								}
							}
							cached_bot_information.MovementSystem = newMovement.name;
							current_inventory_selection = found;						
							SelectPart();
							break;
						case BattlebotUtils.BotPartType.active_piece:
							BotSlotPiece newWeapon = ((GameObject)Resources.Load(GameConstants.PATH_ACTIVE_PIECES + piece.upgradedPieceName)).GetComponent<BotSlotPiece>();
							for(int i=0;i<inventory_active_pieces.Count;i++){
								if(inventory_active_pieces[i].id == newWeapon.id && inventory_active_pieces[i].name == piece.name){
									inventory_active_pieces[i] = newWeapon;
									found = i;
									break;
								}
							}
							// When the current slot holds a piece with this id, it is detached and
							// SelectPart equips
							// inventory_active_pieces[current_inventory_selection] in its place.
							if(selected_active_pieces[current_active_slot] != null && selected_active_pieces[current_active_slot].id == piece.id){
								selected_core.DestroyActiveSlotPiece(current_active_slot);
								SelectPart();
							}
							// UnlockReward is called only when GameKeys already reports the
							// upgraded name as unlocked for this id.
							if(GameKeys.CheckUnlockedPiece(piece.id, piece.upgradedPieceName)){
								RewardManager.instance.UnlockReward(piece.upgradedPieceName,type,false);
							}
							break;
						case BattlebotUtils.BotPartType.passive_piece:
							break;
						case BattlebotUtils.BotPartType.generator:
							
							//Swap items inventory
							BotEnergyGenerator newGenerator = ((GameObject)Resources.Load(GameConstants.PATH_GENERATORS + piece.upgradedPieceName)).GetComponent<BotEnergyGenerator>();
							
							for(int i=0;i<inventory_generators.Count;i++){
								if(inventory_generators[i].id == newGenerator.id && inventory_generators[i].name == piece.name){
									inventory_generators[i] = newGenerator;
									found = i;
									break;
								}
							}
							
							// The upgraded generator replaces the equipped one only if that one
							// has the upgraded piece's id.
							if(selected_generator.id == piece.id){
								selected_generator = newGenerator;
								selected_core.SetGenerator(newGenerator);
							}
							
							if(GameKeys.CheckUnlockedPiece(piece.id, piece.upgradedPieceName)){
								RewardManager.instance.UnlockReward(piece.upgradedPieceName,type,false);
							}
							
							break;
						case BattlebotUtils.BotPartType.battery:
							
							//Swap items inventory
							
							BotBattery newBattery = ((GameObject)Resources.Load(GameConstants.PATH_BATTERIES + piece.upgradedPieceName)).GetComponent<BotBattery>();
							
							for(int i=0;i<inventory_batteries.Count;i++){
								if(inventory_batteries[i].id == newBattery.id && inventory_batteries[i].name == piece.name){
									inventory_batteries[i] = newBattery;
									found = i;
									break;
								}
							}
							
							
							if(selected_battery.id == piece.id){
								selected_battery = newBattery;
								selected_core.SetBattery(newBattery);
							}
							
							
							if(GameKeys.CheckUnlockedPiece(piece.id, piece.upgradedPieceName)){
								RewardManager.instance.UnlockReward(piece.upgradedPieceName,type,false);
							}
							
							break;
				}
				
				//Update Inventory References
				BattlebotUtils.RemoveFromBotInventory(piece.name,type);
				BattlebotUtils.AddToBotInventory(piece.upgradedPieceName,type);
				
				
				GameKeys.SetPlayerCredits( -piece.upgradePrice, false);
			}else{
				NotEnoughCredits();
			}
			
			//Restore current selection
			selection = lastSelection;
			
			UpdatePieceDisplay();
			UpdateBotInformation();
		}
	}
	
	
	//Sell
	
	public void SellPart(){
		// The sell price is half the price rounded down. A price of 25 gives 12.
		PopupManager.instance.Show(string.Format(Localization.Get("sell_part"), currentSelection.id + "-" + currentSelection.level , Mathf.FloorToInt(currentSelection.price / 2)),new PopupManager.ButtonAction(SellSelectedPiece) , Localization.Get("confirm"),null, Localization.Get("cancel"));
	}
	
	private void SellSelectedPiece(){
		SellPiece(currentSelection);
	}
	
	/// <summary>
	/// Sells weapons, batteries and generators. Each kind refuses to sell its last remaining item.
	/// Only the first inventory entry with the piece's name is removed, and the player is credited
	/// half the price.
	/// </summary>
	private void SellPiece(BotComponent piece){
		if(selection == BattlebotUtils.BotPartType.active_piece){
			if(inventory_active_pieces.Count > 1){
				//Remove from list
				//Check piece is equipped
				if(selected_active_pieces[current_active_slot] != null && selected_active_pieces[current_active_slot].id == piece.id){
					RemovePart();
				}
				
				BattlebotUtils.RemoveFromBotInventory(piece.name, selection);
				
				
				
				//INVENTORY
				for(int i=0;i<inventory_active_pieces.Count;i++){
					if(inventory_active_pieces[i].name.Equals(piece.name)){
						inventory_active_pieces.RemoveAt(i);
						break;
					}
				}
				
				GameKeys.SetPlayerCredits(Mathf.FloorToInt(piece.price / 2), false);

				RefreshWeaponInventory();
				
				// Persists the build, which may have changed through RemovePart, without closing
				// the garage.
				SaveChanges(false);
			}else{
				PopupManager.instance.Show(Localization.Get("unable_to_sell_all_weapons"),null,Localization.Get("ok"), null, string.Empty);	
			}
		}else if(selection == BattlebotUtils.BotPartType.battery){
			if(inventory_batteries.Count > 1){
				
				for(int i=0;i<inventory_batteries.Count;i++){
					if(inventory_batteries[i].name.Equals(piece.name)){
						inventory_batteries.RemoveAt(i);
						BattlebotUtils.RemoveFromBotInventory(piece.name, selection);
						GameKeys.SetPlayerCredits(Mathf.FloorToInt(piece.price / 2), false);
						break;
					}
				}
				
				// If the equipped battery had the sold name, another copy with the same name is
				// equipped if one is left, and otherwise the first battery. selection is still
				// battery, so SelectPart reads inventory_batteries.
				if(selected_battery.name.Equals(piece.name)){
					bool found = false;
					for(int i =0; i < inventory_batteries.Count;i++){
						if(inventory_batteries[i].name.Equals(selected_battery.name)){
							current_inventory_selection = i;
							SelectPart();
							found = true;
							break;
						}
					}
					
					if(!found){
						//Select first piece in inventory
						current_inventory_selection = 0;
						SelectPart();
					}
				}
				
				RefreshEngineInventory();
			}else{
				PopupManager.instance.Show(Localization.Get("unable_to_sell_all_batteries"),null,Localization.Get("ok"), null, string.Empty);	
			}
		}else if(selection == BattlebotUtils.BotPartType.generator){
			if(inventory_generators.Count > 1){
				
				for(int i=0;i<inventory_generators.Count;i++){
					if(inventory_generators[i].name.Equals(piece.name)){
						inventory_generators.RemoveAt(i);
						BattlebotUtils.RemoveFromBotInventory(piece.name, selection);
						GameKeys.SetPlayerCredits(Mathf.FloorToInt(piece.price / 2), false);	
						break;
					}
				}
				
				
				// Same re-equip rule as for batteries: another copy with the same name if one
				// remains, else the first generator.
				if(selected_generator.name.Equals(piece.name)){
					bool found = false;
					for(int i =0; i < inventory_generators.Count;i++){
						if(inventory_generators[i].name.Equals(selected_generator.name)){
							current_inventory_selection = i;
							SelectPart();
							found = true;
							break;
						}
					}
					
					if(!found){
						//Select first piece in inventory
						current_inventory_selection = 0;
						SelectPart();
					}
				}
				
				RefreshEngineInventory();
			}else{
				PopupManager.instance.Show(Localization.Get("unable_to_sell_all_engines"),null,Localization.Get("ok"), null, string.Empty);	
			}
		}
	}
	
	/// <summary>
	/// Plays the current panel's tween backward and the target's forward. The old panel stays
	/// active, and HideInvisiblePanels switches off every panel other than current_panel. Panels 1
	/// and 2 also set the shop category.
	/// </summary>
	public void SetPanel(int panel){
		panelTweens[current_panel].Play(false);
		panelTweens[panel].gameObject.SetActive(true);
		panelTweens[panel].Play(true);
		current_panel = panel;
		
		if(panel == 1){
			SetShopCategory((int)BattlebotUtils.BotPartType.active_piece);
		}else if(panel == 2){
			SetShopCategory((int)BattlebotUtils.BotPartType.generator);
		}
	}
	
	public void HideInvisiblePanels(){
		for(int i =0; i<panelTweens.Length;i++){
			if(i!=current_panel){
				panelTweens[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// For core and movement, steps forward past unlockable entries that are still locked; at least
	/// one entry must be unlocked for the loop to end. Movement is refused on cores that cannot
	/// customize it. Other categories just wrap. Each path ends by previewing the new entry.
	/// </summary>
	public void OnNextPiece(){
		if(selection == BattlebotUtils.BotPartType.core || selection ==  BattlebotUtils.BotPartType.movement){
			current_inventory_selection ++;
			if(current_inventory_selection >= current_inventory_selection_length){
				current_inventory_selection = 0;
			}
			if(selection == BattlebotUtils.BotPartType.core){
				//Check for Unlocked
				while(store_cores[current_inventory_selection].unlockable && !GameKeys.CheckUnlockedPiece(store_cores[current_inventory_selection].id, store_cores[current_inventory_selection].name)){
					current_inventory_selection ++;
					if(current_inventory_selection >= current_inventory_selection_length){
						current_inventory_selection = 0;
					}
				}
			}else{
				
				if(!selected_core.canCustomizeMovementSystem){
					PopupManager.instance.Show(Localization.Get("bot_not_customizable"),null,Localization.Get("ok"), null, string.Empty);
					SetSelectionType((int)BattlebotUtils.BotPartType.core);
					return;
				}
				while(store_movement_systems[current_inventory_selection].unlockable && !GameKeys.CheckUnlockedPiece(store_movement_systems[current_inventory_selection].id, store_movement_systems[current_inventory_selection].name)){
					current_inventory_selection ++;
					if(current_inventory_selection >= current_inventory_selection_length){
						current_inventory_selection = 0;
					}
				}
			}
			
			SelectSkin();
		}else{
			current_inventory_selection ++;
			if(current_inventory_selection >= current_inventory_selection_length){
					current_inventory_selection = 0;
			}
		}
		ViewPart();
	}
	
	/// <summary>
	/// Mirror of OnNextPiece stepping backward. This direction has no movement-customization check.
	/// </summary>
	public void OnPreviousPiece(){
		if(selection == BattlebotUtils.BotPartType.core || selection ==  BattlebotUtils.BotPartType.movement){
			current_inventory_selection --;
			if(current_inventory_selection < 0){
				current_inventory_selection = current_inventory_selection_length - 1;
			}
			if(selection == BattlebotUtils.BotPartType.core){
				//Check for Unlocked
				while(store_cores[current_inventory_selection].unlockable && !GameKeys.CheckUnlockedPiece(store_cores[current_inventory_selection].id, store_cores[current_inventory_selection].name)){
					current_inventory_selection --;
					if(current_inventory_selection < 0){
						current_inventory_selection = current_inventory_selection_length -1;
					}
				}
			}else{
				while(store_movement_systems[current_inventory_selection].unlockable && !GameKeys.CheckUnlockedPiece(store_movement_systems[current_inventory_selection].id, store_movement_systems[current_inventory_selection].name)){
					current_inventory_selection --;
					if(current_inventory_selection < 0){
						current_inventory_selection = current_inventory_selection_length -1;
					}
				}
			}
		}else{
			current_inventory_selection --;
			if(current_inventory_selection < 0){
					current_inventory_selection = current_inventory_selection_length - 1;
			}
		}
		ViewPart();
	}
	
	/// <summary>
	/// Previews the entry at index in the current category without committing it.
	/// </summary>
	public void SelectPiece(int index){
		current_inventory_selection = index;
		ViewPart();
	}
	
	//INVENTORY___________

	public void AddWeaponToList(int index, string mName, string mTexture, int level, string prefabName){
		// NGUITools.AddChild creates the widget under the grid. SetupWidget gets price 0 for
		// inventory items and this object as the message target.
		ListWidget tempWidget = NGUITools.AddChild(weaponsGrid.gameObject, listPrefab.gameObject).GetComponent<ListWidget>();
		
		tempWidget.SetupWidget(index,mTexture,mName,0,level,prefabName,this.gameObject);
				
		weaponWidgets.Add(tempWidget);
	}
	
	public void RemoveWeaponFromList(int index){
		for(int i=0;i<weaponWidgets.Count;i++){
			if(weaponWidgets[i].m_index == index){
				// DestroyImmediate removes the widget at once, so a grid Reposition later in the
				// same frame no longer counts it.
				DestroyImmediate(weaponWidgets[i].gameObject, false);
				weaponWidgets.RemoveAt(i);
				break;
			}
		}
	}
	
	public void AddBatteryToList(int index, string mName, string mTexture, int level, string prefabName){
		ListWidget tempWidget = NGUITools.AddChild(batteryGrid.gameObject, listPrefab.gameObject).GetComponent<ListWidget>();
		tempWidget.SetupWidget(index,mTexture,mName,0,level,prefabName,this.gameObject);
		// Press and drag are delivered by method name, so these strings must match
		// SetPressedBattery and SetDraggingBattery exactly.
		tempWidget.m_pressedEvent = "SetPressedBattery";
		tempWidget.m_draggingEvent = "SetDraggingBattery";
		batteryWidgets.Add(tempWidget);
	}
	public void AddEngineToList(int index, string mName, string mTexture, int level, string prefabName){
		ListWidget tempWidget = NGUITools.AddChild(engineGrid.gameObject, listPrefab.gameObject).GetComponent<ListWidget>();
		tempWidget.SetupWidget(index,mTexture,mName,0,level,prefabName,this.gameObject);
		tempWidget.m_pressedEvent = "SetPressedGenerator";
		tempWidget.m_draggingEvent = "SetDraggingGenerator";
		engineWidgets.Add(tempWidget);
	}
	
	public void RemoveEngineFromList(int index){
		for(int i=0;i<engineWidgets.Count;i++){
			if(engineWidgets[i].m_index == index){
				DestroyImmediate(engineWidgets[i].gameObject, false);
				engineWidgets.RemoveAt(i);
				break;
			}
		}
	}
	
	public void RemoveBatteryFromList(int index){
		for(int i=0;i<batteryWidgets.Count;i++){
			if(batteryWidgets[i].m_index == index){
				DestroyImmediate(batteryWidgets[i].gameObject, false);
				batteryWidgets.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Highlights only the widget whose index matches. In the shared shop engine list,
	/// m_pressedEvent must also match, because battery 0 and generator 0 both have m_index 0.
	/// </summary>
	void UpdateSelectedWidget(int index, BattlebotUtils.BotPartType category, bool shop){
		
		switch(category){
			case BattlebotUtils.BotPartType.active_piece:
				if(shop){
					for(int i=0;i<shopWeaponWidgets.Count;i++){
						if(shopWeaponWidgets[i].m_index != index){
							shopWeaponWidgets[i].SetSelected(false);
						}else{
							shopWeaponWidgets[i].SetSelected(true);
						}
					}
				}else{
					for(int i=0;i<weaponWidgets.Count;i++){
						if(weaponWidgets[i].m_index != index){
							weaponWidgets[i].SetSelected(false);
						}else{
							weaponWidgets[i].SetSelected(true);
						}
					}
				}
				break;
			case BattlebotUtils.BotPartType.battery:
				if(shop){
					for(int i=0;i<shopEngineWidgets.Count;i++){
						if(shopEngineWidgets[i].m_index != index || shopEngineWidgets[i].m_pressedEvent != "SetPressedShopBattery"){
							shopEngineWidgets[i].SetSelected(false);
						}else{
							shopEngineWidgets[i].SetSelected(true);
						}
					}
				}else{
					for(int i=0;i<batteryWidgets.Count;i++){
						if(batteryWidgets[i].m_index != index){
							batteryWidgets[i].SetSelected(false);
						}else{
							batteryWidgets[i].SetSelected(true);
						}
					}
				}
				break;
			case BattlebotUtils.BotPartType.generator:
				if(shop){
					for(int i=0;i<shopEngineWidgets.Count;i++){
						if(shopEngineWidgets[i].m_index != index || shopEngineWidgets[i].m_pressedEvent != "SetPressedShopGenerator"){
							shopEngineWidgets[i].SetSelected(false);
						}else{
							shopEngineWidgets[i].SetSelected(true);
						}
					}
				}else{
					for(int i=0;i<engineWidgets.Count;i++){
						if(engineWidgets[i].m_index != index){
							engineWidgets[i].SetSelected(false);
						}else{
							engineWidgets[i].SetSelected(true);
						}
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// For batteries and generators, index is read as one combined list with batteries first. With
	/// 4 batteries, index 5 maps to generator 1.
	/// </summary>
	public void SetPressedShop(int index){
		
		
		if(shopCategory == BattlebotUtils.BotPartType.active_piece){
			current_shop_selection = index;
			
			currentShopSelection = store_active_pieces[current_shop_selection].GetComponent<BotComponent>();
		}else if(shopCategory == BattlebotUtils.BotPartType.battery ||  shopCategory == BattlebotUtils.BotPartType.generator){
			if(index >= store_batteries.Count){
				shopCategory = BattlebotUtils.BotPartType.generator;
				
				current_shop_selection = index -store_batteries.Count;
				
				currentShopSelection = store_generators[current_shop_selection].GetComponent<BotComponent>();
			}else{
				current_shop_selection = index;
				shopCategory = BattlebotUtils.BotPartType.battery;
				currentShopSelection = store_batteries[current_shop_selection].GetComponent<BotComponent>();
			}
		}
		
		UpdateSelectedWidget(index, shopCategory, true);
		
		UpdateShopDisplay();
	}
	
	/// <summary>
	/// Called by shop battery widgets. Their index is already a battery list index.
	/// </summary>
	public void SetPressedShopBattery(int index){
		Debug.Log("ShopBattery");
		shopCategory = BattlebotUtils.BotPartType.battery;
		
		current_shop_selection = index;
			
		currentShopSelection = store_batteries[current_shop_selection].GetComponent<BotComponent>();
		
		UpdateSelectedWidget(index, shopCategory, true);
		
		UpdateShopDisplay();
	}
	
	public void SetPressedShopGenerator(int index){
		Debug.Log("ShopGenerator");
		shopCategory = BattlebotUtils.BotPartType.generator;
		
		current_shop_selection = index;
			
		currentShopSelection = store_generators[current_shop_selection].GetComponent<BotComponent>();
		
		UpdateSelectedWidget(index, shopCategory, true);
		
		UpdateShopDisplay();
	}
	
	/// <summary>
	/// For weapons, a press equips the piece at once and moves focus to the current slot's
	/// DragSlot. For every category the highlighted widget and the detail panel are then updated.
	/// </summary>
	public void SetPressed(int index){
		if(selection == BattlebotUtils.BotPartType.active_piece){
			current_inventory_selection = index;
			SelectPart();
			UINavigationHelper.instance.SelectObject(slotSymbols[current_active_slot].GetComponentInParent<DragSlot>().gameObject);
		}
		
		

		
		UpdateSelectedWidget(index, selection, false);
		
		UpdatePieceDisplay();
	}
	
	public void SetPressedBattery(int index){
		// Sets the category directly, skipping SetSelectionType, then commits the battery at
		// index.
		selection = BattlebotUtils.BotPartType.battery;
		current_inventory_selection = index ;
			
		SelectPart();
	}
	
	public void SetPressedGenerator(int index){
		selection = BattlebotUtils.BotPartType.generator;
		current_inventory_selection = index;
			
		SelectPart();
	}
		
	/// <summary>
	/// On the engine panel this behaves like a press. Elsewhere it only moves the index and
	/// redraws. Indices at or past the battery count map to generators.
	/// </summary>
	public void SetPreview(int index){
		if(current_panel == 2){
			SetPressed(index);
		}else{
			if(selection == BattlebotUtils.BotPartType.active_piece){
				current_inventory_selection = index;
			}else if(selection == BattlebotUtils.BotPartType.battery || selection == BattlebotUtils.BotPartType.generator){
				
				if(index >= inventory_batteries.Count){
					selection = BattlebotUtils.BotPartType.generator;
					current_inventory_selection = index - inventory_batteries.Count;
				}else{
					selection = BattlebotUtils.BotPartType.battery;
					current_inventory_selection = index;		
				}
			}
			UpdatePieceDisplay();
		}
	}
	
	/// <summary>
	/// Available slots get alpha 0. Locked slots get Color.white, whose alpha of 1 also makes a
	/// symbol hidden earlier visible again.
	/// </summary>
	void UpdateSlotSymbols(){
		if(selected_core != null){
			for(int i=0;i<slotSymbols.Length;i++){
				if(selected_core.CheckSlotAvailable(i) ){
					slotSymbols[i].alpha = 0;
				}else{
					slotSymbols[i].color = Color.white;
				}
			}
		}
	}
	
	/// <summary>
	/// Dragging is ignored on the core and movement panel. Otherwise the dragged index becomes
	/// current and the DragPosition coroutine is started by name.
	/// </summary>
	public void SetDragging(int index){
		
		
		if(current_panel == 0){
			return;
		}
		
		
		current_inventory_selection = index;
		
		draggingIcon.enabled = true;
		if(selection == BattlebotUtils.BotPartType.active_piece){
			draggingIcon.spriteName = inventory_active_pieces[index].iconID;
			draggingIcon.MakePixelPerfect();
			draggingIcon.cachedTransform.localScale = new Vector3(2,2,2);
			
		}
		
		UpdateSelectedWidget(index, selection, false);
		
		UpdatePieceDisplay();
		
		
		
		StartCoroutine("DragPosition");
	}
	
	/// <summary>
	/// Shows the battery icon and switches the category directly. No coroutine is started here.
	/// </summary>
	public void SetDraggingBattery(int index){
		current_inventory_selection = index;
		draggingIcon.enabled = true;
		selection = BattlebotUtils.BotPartType.battery;
		draggingIcon.spriteName = inventory_batteries[current_inventory_selection].iconID;
		draggingIcon.MakePixelPerfect();
	}
	
	public void SetDraggingGenerator(int index){
		current_inventory_selection = index;
		draggingIcon.enabled = true;
		selection = BattlebotUtils.BotPartType.generator;
		draggingIcon.spriteName = inventory_generators[current_inventory_selection].iconID;
		draggingIcon.MakePixelPerfect();
	}
	
	/// <summary>
	/// Each frame the icon follows the first touch. When that touch ends, a ray is cast through the
	/// UI camera's event mask up to 5000 units, and every DragSlot hit is selected and given the
	/// dragged index through SetPressed. The loop ends once the icon is disabled.
	/// </summary>
	IEnumerator DragPosition(){
		
		while(draggingIcon.enabled){
			
			if(InputManager.TouchCount() > 0){
				Vector3 desiredPosition = uiCam.cachedCamera.ScreenToWorldPoint(InputManager.TouchPosition(0));
				
				draggingIcon.cachedTransform.position  = desiredPosition;
				
				if(InputManager.TouchEnd(0)){
					
					int index = current_inventory_selection;
					Ray ray = uiCam.cachedCamera.ScreenPointToRay(InputManager.TouchPosition(0));
						
					RaycastHit[] hits;
							
					hits = Physics.RaycastAll(ray, 5000, uiCam.eventReceiverMask);
							
					for(int j=0;j<hits.Length;j++){
						Debug.Log(hits[j].collider.name);
						
						DragSlot slot = hits[j].collider.GetComponent<DragSlot>();
						
						if(slot != null){
							index = current_inventory_selection;
							slot.SelectSlot();
							
							SetPressed(index);
						}
						
					}
					draggingIcon.enabled = false;
				}
				
				
			}
			yield return 0;
		}
	}

	/// <summary>
	/// In the core and movement categories, horizontal finger movement turns the display, negated
	/// so the bot follows the drag direction.
	/// </summary>
	void Update(){
		if(selection == BattlebotUtils.BotPartType.core || selection == BattlebotUtils.BotPartType.movement){
			if(InputManager.TouchCount() > 0){
					displayBotPosition.Rotate(new Vector3(0,-InputManager.TouchDeltaPosition(0).x,0));
			}
		}
	}
	
	/// <summary>
	/// Brings the weapon list in and plays the engine list out. When the category is generator or
	/// battery, the engine list is also deactivated once its tween duration has passed.
	/// </summary>
	void ShowWeaponList(){
		weaponsListPanel.gameObject.SetActive(true);
		weaponsListPanel.GetComponent<UITweener>().Play(true);
		weaponsListPanel.ResetPosition();
		engineListPanel.GetComponent<UITweener>().Play(false);
		
		if(selection == BattlebotUtils.BotPartType.generator || selection == BattlebotUtils.BotPartType.battery){
			Invoke("DismissEngineList", engineListPanel.GetComponent<UITweener>().duration);
		}
	}
	
	void DismissWeaponList(){
		weaponsListPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The reverse of ShowWeaponList. The weapon list is deactivated after its tween only when the
	/// category is active_piece.
	/// </summary>
	void ShowEngineList(){
		engineListPanel.gameObject.SetActive(true);
		engineListPanel.GetComponent<UITweener>().Play(true);
		weaponsListPanel.GetComponent<UITweener>().Play(false);
		
		if(selection == BattlebotUtils.BotPartType.active_piece){
			Invoke("DismissWeaponList", weaponsListPanel.GetComponent<UITweener>().duration);
		}
	}
	
	void DismissEngineList(){
		engineListPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Showing resets the bar's local position before tweening in. Hiding tweens out and then moves
	/// the bar to disposePosition after the tween's duration.
	/// </summary>
	void ShowCategoryButtons(bool show){
		//Restore original position
		if(show){
			categoryTween.transform.localPosition = Vector3.zero;
			categoryTween.Play(true);
		}else{
			categoryTween.Play(false);
			Invoke("DismissCategoryButtons", categoryTween.duration);
		}
	}
	
	/// <summary>
	/// Rebuilds every weapon widget, hides pieces that do not fit the current slot, then removes
	/// one widget per equipped piece. With inventory [Saw, Saw, Hammer] and a Saw in two slots, the
	/// filtered flags make the second Saw remove widget 1 instead of widget 0 again, leaving only
	/// Hammer.
	/// </summary>
	void RefreshWeaponInventory(){
		weaponsListPanel.ResetPosition();

		for(int i =0; i< weaponWidgets.Count; i++){
			DestroyImmediate(weaponWidgets[i].gameObject, false);
		}
		
		weaponWidgets = new List<ListWidget>();
		
		for(int i = 0; i< inventory_active_pieces.Count; i++){
			AddWeaponToList(i, inventory_active_pieces[i].id, inventory_active_pieces[i].iconID, inventory_active_pieces[i].level, inventory_active_pieces[i].name);
		}
		
		for(int i=0;i<inventory_active_pieces.Count;i++){
			if(!PiecePositionMatch(inventory_active_pieces[i],current_active_slot)){
				// Widgets are still in inventory order here, before any removal, so
				// weaponWidgets[i] matches inventory_active_pieces[i].
				weaponWidgets[i].gameObject.SetActive(false);
			}
		}
		
		bool[] filtered = new bool[inventory_active_pieces.Count];
		
		for(int i=0; i<selected_active_pieces.Length; i++){
			
			if(selected_active_pieces[i] != null){
				for(int j=0;j<inventory_active_pieces.Count;j++){
					if(selected_active_pieces[i].name == inventory_active_pieces[j].name && !filtered[j]){
						RemoveWeaponFromList(j);
						filtered[j] = true;
						break;
					}
				}
			}
		}
		
		weaponsGrid.Reposition();
		weaponsListPanel.ResetPosition();
	}
	
	/// <summary>
	/// Rebuilds battery and generator widgets, leaving out every entry whose name equals the
	/// equipped one. Unlike weapons, all copies with that name are hidden.
	/// </summary>
	void RefreshEngineInventory(){
		
		engineListPanel.ResetPosition();
		batteryListPanel.ResetPosition();
		
		for(int i =0; i< engineWidgets.Count; i++){
			DestroyImmediate(engineWidgets[i].gameObject);
		}
		
		engineWidgets = new List<ListWidget>();
		
		for(int i =0; i< batteryWidgets.Count; i++){
			DestroyImmediate(batteryWidgets[i].gameObject);
		}
		
		batteryWidgets = new List<ListWidget>();
		
		for(int i = 0; i< inventory_batteries.Count; i++){
			if(selected_battery==null ||  selected_battery.name != inventory_batteries[i].name){
				AddBatteryToList(i, inventory_batteries[i].id, inventory_batteries[i].iconID, inventory_batteries[i].level, inventory_batteries[i].name);
			}
		}
		
		for(int i = 0; i< inventory_generators.Count; i++){
			if(selected_generator==null ||  selected_generator.name != inventory_generators[i].name){
				AddEngineToList(i, inventory_generators[i].id, inventory_generators[i].iconID, inventory_generators[i].level, inventory_generators[i].name);
			}
		}
		
		batteryGrid.Reposition();
		engineGrid.Reposition();

		engineListPanel.ResetPosition();
		batteryListPanel.ResetPosition();
	}
	
	void DismissCategoryButtons(){
		categoryTween.transform.position = disposePosition;
	}
	
	//ButtonEvents
	public void OnSelectEngine(){
		
		//When selecting Engine Category
		if(selection != BattlebotUtils.BotPartType.generator){
			SetSelectionType((int)BattlebotUtils.BotPartType.generator);
			for(int i = 0; i<inventory_generators.Count;i++){
				if(selected_generator.name == inventory_generators[i].name){
					current_inventory_selection = i;
					UpdatePieceDisplay();
					break;
				}
			}
			
			UpdatePieceDisplay();
		}else if(currentSelection != null){
			//When selecting a enegeny piece
			SelectPart();
		}
	}
	
	/// <summary>
	/// Enters the generator category if needed and focuses the first generator widget, if any.
	/// </summary>
	public void OnClickEngine(){
		//When selecting Engine Category
		if(selection != BattlebotUtils.BotPartType.generator){
			SetSelectionType((int)BattlebotUtils.BotPartType.generator);		
		}
		
		if(engineWidgets.Count > 0){
			UINavigationHelper.instance.SelectObject(engineWidgets[0].gameObject);
		}
		
	}
	
	/// <summary>
	/// Same two-step behaviour as OnSelectEngine, for batteries.
	/// </summary>
	public void OnSelectBattery(){
		
		//When selecting Battery Category
		if(selection != BattlebotUtils.BotPartType.battery){
			SetSelectionType((int)BattlebotUtils.BotPartType.battery);
			for(int i = 0; i<inventory_batteries.Count;i++){
				if(selected_battery.name == inventory_batteries[i].name){
					current_inventory_selection = i;
					UpdatePieceDisplay();
					break;
				}
			}
			
			UpdatePieceDisplay();
		}else if(currentSelection != null){
			//When selecting a enegeny piece
			SelectPart();
		}
	}
	
	public void OnClickBattery(){
		//When selecting Battery Category
		if(selection != BattlebotUtils.BotPartType.battery){
			SetSelectionType((int)BattlebotUtils.BotPartType.battery);		
		}
		
		if(batteryWidgets.Count > 0){
			UINavigationHelper.instance.SelectObject(batteryWidgets[0].gameObject);
		}
	}
	
	//Skins
	
	int selected_skin = 0;
	
	public UISprite iconSkin;
	
	/// <summary>
	/// Wraps within the core's skin count. SelectSkin then applies the skin and saves it only if it
	/// is available.
	/// </summary>
	public void OnNextSkin(){
		selected_skin ++;
		if(selected_skin >= selected_core.skinNames.Length){
			selected_skin = 0;
		}
		SelectSkin();
	}
	
	public void OnPreviousSkin(){
		selected_skin --;
		if(selected_skin < 0){
			selected_skin = selected_core.skinNames.Length-1;
		}
		
		SelectSkin();
	}
	
	/// <summary>
	/// Reads the raw viewing field, which holds the same value as the property, to roll back a
	/// preview before changing the committed core.
	/// </summary>
	void SelectSkin(){
		
		
		if(viewing){
			LoadFromCache();
		}
		
		selected_core.SetSkin(selected_skin);
		
		// An available skin becomes the core's saved choice. Otherwise the buy button appears, and
		// a negative price marks the skin as locked rather than for sale.
		if(selected_core.CheckSkinAvailable(selected_skin)){
			GameKeys.SetCoreSkin(selected_core.id, selected_skin);
			buttonBuySkin.SetActive(false);
		}else{
			buttonBuySkin.SetActive(true);
			//Check if locked
			if(selected_core.skinPrices[selected_skin] < 0){
				labelButtonBuySkin.text = Localization.Get("locked");
			}else{
				labelButtonBuySkin.text = Localization.Get("buy");
			}
			
		}
		
		for(int i =0 ; i< 3; i++){
		
			PaintCore(GameKeys.GetCoreColor(i), i);
		}
	}
	
	/// <summary>
	/// Reapplies the core's saved skin and colours, dropping any unpurchased skin being browsed.
	/// </summary>
	void ResetSkin(){
		selected_skin = GameKeys.GetCoreSkin(selected_core.id);
		selected_core.SetSkin(selected_skin);
		
		for(int i =0 ; i< 3; i++){
			PaintCore(GameKeys.GetCoreColor(i), i);
		}
	}
	
	//Shop Clothing
	
	int current_shop_selection;
	public BotComponent currentShopSelection;
	
	/// <summary>
	/// Opens a shop tab on its first entry. Asking for generators opens the engine panel with
	/// batteries, which come first in the shared list, as the category. Needs at least one widget
	/// in the chosen list.
	/// </summary>
	public void SetShopCategory(int index){
		current_shop_selection = 0;
		shopCategory = (BattlebotUtils.BotPartType)index;
		
		switch(shopCategory){
			case BattlebotUtils.BotPartType.active_piece:
				currentShopSelection = store_active_pieces[0].GetComponent<BotComponent>();
				panelShopWeapons.gameObject.SetActive(true);
				panelShopEngines.gameObject.SetActive(false);
				shopWeaponWidgets[0].Select();
				UINavigationHelper.instance.SelectObject(shopWeaponWidgets[0].gameObject);
				
				break;
			case BattlebotUtils.BotPartType.generator:
				shopCategory = BattlebotUtils.BotPartType.battery;
				currentShopSelection = store_batteries[0].GetComponent<BotComponent>();
				panelShopEngines.gameObject.SetActive(true);
				panelShopWeapons.gameObject.SetActive(false);
				
				shopEngineWidgets[0].Select();
				UINavigationHelper.instance.SelectObject(shopEngineWidgets[0].gameObject);
				break;
		}
		
		UpdateShopDisplay();
	}
	
	
	public void AddShopWeaponToList(int index, string mName, string mTexture, int price, int level, string prefabName){
		ListWidget tempWidget = NGUITools.AddChild(gridShopWeapons.gameObject, shopWidgetPrefab.gameObject).GetComponent<ListWidget>();
		
		tempWidget.SetupWidget(index,mTexture,mName, price,level,prefabName, this.gameObject);
		
		shopWeaponWidgets.Add(tempWidget);
		
		// repositionNow lets the grid lay out once later instead of after every added widget.
		gridShopWeapons.repositionNow = true;
	}
	
	public void AddShopEngineToList(int index, string mName, string mTexture, int price, int level, string prefabName){
		ListWidget tempWidget = NGUITools.AddChild(gridShopEngines.gameObject, shopWidgetPrefab.gameObject).GetComponent<ListWidget>();
		
		tempWidget.SetupWidget(index,mTexture,mName, price,level,prefabName, this.gameObject);
		
		tempWidget.m_pressedEvent = "SetPressedShopGenerator";
		// Drag events go by method name. The shop generator and battery widgets are given the
		// names "SeDraggingShopGenerator" and "SeDraggingShopBattery".
		tempWidget.m_draggingEvent = "SeDraggingShopGenerator";
		shopEngineWidgets.Add(tempWidget);
		
		gridShopEngines.repositionNow = true;
	}
	
	public void AddShopBatteryToList(int index, string mName, string mTexture, int price, int level, string prefabName){
		ListWidget tempWidget = NGUITools.AddChild(gridShopEngines.gameObject, shopWidgetPrefab.gameObject).GetComponent<ListWidget>();
		
		tempWidget.SetupWidget(index,mTexture,mName, price,level,prefabName, this.gameObject);
		tempWidget.m_pressedEvent = "SetPressedShopBattery";
		tempWidget.m_draggingEvent = "SeDraggingShopBattery";
		shopEngineWidgets.Add(tempWidget);
		
		gridShopEngines.repositionNow = true;
	}
	
	/// <summary>
	/// Fills the same weapon and engine panels as UpdatePieceDisplay, but from the store lists at
	/// current_shop_selection. It switches the buttons to shop mode, showing buy and hiding sell.
	/// </summary>
	private void UpdateShopDisplay(){
		float value =currentShopSelection.weight;
					
		int index = 0;		
		
		switch(shopCategory){
			case BattlebotUtils.BotPartType.active_piece:
			
				for(int i=0; i < weaponAttributeNames.Length; i++){
					weaponAttributeNames[i].enabled = false;
					weaponAttributeValues[i].enabled = false;
					weaponAttributeBars[i].gameObject.SetActive(false);
				}
				
				float damage = 0;
				damage += store_active_pieces[current_shop_selection].impactDamage;
				if(store_active_pieces[current_shop_selection].continuousDamage != 0){
					damage += store_active_pieces[current_shop_selection].continuousDamage * (1 / store_active_pieces[current_shop_selection].continuousDamageInterval);
				}
				
				damage += store_active_pieces[current_shop_selection].explosionDamage;
				
				weaponAttributeNames[index].enabled = true;
				weaponAttributeNames[index].text = Localization.Get("damage");
				weaponAttributeValues[index].enabled = true;
				weaponAttributeValues[index].text = damage.ToString();
				weaponAttributeBars[index].gameObject.SetActive(true);
				weaponAttributeBars[index].value = damage / GameConstants.maximumWeaponDamage;
				index ++;
				
				
				if(store_active_pieces[current_shop_selection].impulseForce != 0){
					weaponAttributeNames[index].enabled = true;
					weaponAttributeNames[index].text = Localization.Get("impulse");
					weaponAttributeValues[index].enabled = true;
					weaponAttributeValues[index].text = (store_active_pieces[current_shop_selection].impulseForce / 1000).ToString();
					weaponAttributeBars[index].gameObject.SetActive(true);
					weaponAttributeBars[index].value = store_active_pieces[current_shop_selection].impulseForce / GameConstants.maximumWeaponImpulse;
					index ++;
				}
				
				if(store_active_pieces[current_shop_selection].totalProjectiles > 0){
					weaponAttributeNames[index].enabled = true;
					weaponAttributeNames[index].text = Localization.Get("projectiles");
					weaponAttributeValues[index].enabled = true;
					weaponAttributeValues[index].text = store_active_pieces[current_shop_selection].totalProjectiles.ToString();
					weaponAttributeBars[index].gameObject.SetActive(true);
					weaponAttributeBars[index].value = (float)store_active_pieces[current_shop_selection].totalProjectiles / GameConstants.maximumWeaponProjectiles;
					index ++;
				}
				
				
				if(index < weaponAttributeNames.Length){
					weaponAttributeNames[index].enabled = true;
					weaponAttributeNames[index].text = Localization.Get("weight");
					weaponAttributeValues[index].enabled = true;
					weaponAttributeValues[index].text = value.ToString();
					weaponAttributeBars[index].gameObject.SetActive(true);
					weaponAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
					index ++;
				}
				
				spriteWeaponIcon.spriteName = store_active_pieces[current_shop_selection].iconID;
				spriteWeaponIcon.MakePixelPerfect();
				
				buttonBuyShopWeapons.SetActive(true);
				
				break;
				
			case BattlebotUtils.BotPartType.battery:
			
				engineAttributeNames[index].enabled = true;
				engineAttributeNames[index].text = Localization.Get("energy");
				engineAttributeValues[index].enabled = true;
				engineAttributeValues[index].text = store_batteries[current_shop_selection].capacity.ToString();
				engineAttributeBars[index].gameObject.SetActive(true);
				engineAttributeBars[index].value = store_batteries[current_shop_selection].capacity / GameConstants.maximumBotBattery;
				index ++;
				
				
				engineAttributeNames[index].enabled = true;
				engineAttributeNames[index].text = Localization.Get("weight");
				engineAttributeValues[index].enabled = true;
				engineAttributeValues[index].text = value.ToString();
				engineAttributeBars[index].gameObject.SetActive(true);
				engineAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
				index ++;
				
				Vector3 currentScale = spriteEngineIcon.cachedTransform.localScale;
				spriteEngineIcon.spriteName = store_batteries[current_shop_selection].iconID;
				spriteEngineIcon.MakePixelPerfect();
				spriteEngineIcon.cachedTransform.localScale = currentScale;
				
				buttonBuyShopEngine.SetActive(true);
				
				break;
				
			case BattlebotUtils.BotPartType.generator:
			for(int i=0; i < engineAttributeNames.Length; i++){
					engineAttributeNames[i].enabled = false;
					engineAttributeValues[i].enabled = false;
					engineAttributeBars[i].gameObject.SetActive(false);
				}
				
				engineAttributeNames[index].enabled = true;
				
				engineAttributeNames[index].text = Localization.Get("generation");
				engineAttributeValues[index].enabled = true;
				engineAttributeValues[index].text = store_generators[current_shop_selection].generationFactor.ToString();
				engineAttributeBars[index].gameObject.SetActive(true);
				engineAttributeBars[index].value = store_generators[current_shop_selection].generationFactor / GameConstants.maximumBotGenerator;
				index ++;
				
				engineAttributeNames[index].enabled = true;
				engineAttributeNames[index].text = Localization.Get("weight");
				engineAttributeValues[index].enabled = true;
				engineAttributeValues[index].text = value.ToString();
				engineAttributeBars[index].gameObject.SetActive(true);
				engineAttributeBars[index].value = value / GameConstants.maximumPieceWeight;
				index ++;
				
				currentScale = spriteEngineIcon.cachedTransform.localScale;
				spriteEngineIcon.spriteName = store_generators[current_shop_selection].iconID;
				spriteEngineIcon.MakePixelPerfect();
				spriteEngineIcon.cachedTransform.localScale = currentScale;
				
				buttonBuyShopEngine.SetActive(true);
				
				break;
		}
		
		

		
		current_price = currentShopSelection.price;
		
		labelPieceName.text = currentShopSelection.id.ToUpper();
		labelWeaponName.text = labelPieceName.text;
		labelEngineName.text = labelPieceName.text;
		buttonSell.SetActive(false);
		buttonSellEngine.SetActive(false);
	}
	
	/// <summary>
	/// Credits are checked before the confirmation popup. ConfirmShopPurchase does not check them
	/// again.
	/// </summary>
	public void BuyShop(){
		
		
		if(GameKeys.GetPlayerCredits() >= currentShopSelection.price){
			
			PurchaseShopConfirmation(currentShopSelection.id, currentShopSelection.price);
		}else{
			NotEnoughCredits();
		}
	}
	
	private void PurchaseShopConfirmation(string pName, int price){
	PopupManager.instance.Show(
		       string.Format(Localization.Get("purchase_confirmation"),
		           pName.ToUpper(), price.ToString()),
		       new PopupManager.ButtonAction(ConfirmShopPurchase), Localization.Get("confirm"), null, Localization.Get("cancel"));
	}
	
	/// <summary>
	/// Adds the bought item to the persistent inventory and the in-memory list, then deducts the
	/// price. The widget index is the list count before Add, so it equals the new item's inventory
	/// index.
	/// </summary>
	private void ConfirmShopPurchase(){
		BattlebotUtils.AddToBotInventory(currentShopSelection.name,shopCategory);

		switch(shopCategory){
			case BattlebotUtils.BotPartType.active_piece:
				AddWeaponToList(inventory_active_pieces.Count, currentShopSelection.id, currentShopSelection.iconID, currentShopSelection.level, currentShopSelection.name);
				// The store component itself is added, so the inventory entry and the store entry
				// are the same object.
				inventory_active_pieces.Add(currentShopSelection.GetComponent<BotSlotPiece>());		
				weaponsGrid.Reposition();
				break;
			case BattlebotUtils.BotPartType.generator:
				AddEngineToList(inventory_generators.Count, currentShopSelection.id, currentShopSelection.iconID, currentShopSelection.level, currentShopSelection.name);
				inventory_generators.Add(currentShopSelection.GetComponent<BotEnergyGenerator>());		
				engineGrid.Reposition();
				break;
			case BattlebotUtils.BotPartType.battery:
				AddBatteryToList(inventory_batteries.Count, currentShopSelection.id, currentShopSelection.iconID, currentShopSelection.level, currentShopSelection.name);
				inventory_batteries.Add(currentShopSelection.GetComponent<BotBattery>());		
				batteryGrid.Reposition();
				break;
		}
		
		
		GameKeys.SetPlayerCredits( -currentShopSelection.price, false);
		
		AudioManager.instance.PlaySound(gameObject, null,soundConfirm,0,false,false);
	}
	
	/// <summary>
	/// Switches to the shop background and engine panel, then the weapon shop tab.
	/// </summary>
	void OpenShop(){
		BackgroundManager.instance.SelectBackground(2);
		
		SetPanel(2);
		SetShopCategory((int)BattlebotUtils.BotPartType.active_piece);
	}
	
	public void CheckCoreVictories(){
		//Get Cores victories and compare with skins
		if(GameKeys.GetCoreVictories(selected_core.id) >= 10 && !GameKeys.CheckUnlockedSkin(selected_core.id, 3) ){
			RewardManager.instance.UnlockSkin(selected_core.name, 3);
		}
		
		if(GameKeys.GetCoreVictories(selected_core.id) >= 30 && !GameKeys.CheckUnlockedSkin(selected_core.id, 4)){
			RewardManager.instance.UnlockSkin(selected_core.name, 4);
		}
	}
	
	
	
	/// <summary>
	/// Marks every level-1 store battery and generator as unlocked.
	/// </summary>
	void UnlockInitialBatteries(){
		for(int i=0; i<store_batteries.Count;i++ ){
			if(store_batteries[i].level == 1){
				GameKeys.SetUnlockedPiece(store_batteries[i].id, store_batteries[i].name);
			}
		}
		
		for(int i=0; i<store_generators.Count;i++ ){
			if(store_generators[i].level == 1){
				GameKeys.SetUnlockedPiece(store_generators[i].id, store_generators[i].name);
			}
		}
	}
	
	/// <summary>
	/// Saves without closing the garage.
	/// </summary>
	void OnApplicationQuit(){
		SaveChanges(false);
	}
	
	/// <summary>
	/// Saves on both pause and resume, since the flag is not checked.
	/// </summary>
	void OnApplicationPause(bool pause){
		SaveChanges(false);
	}
	
	public void ShopKPS(){
		CurrencyOfferUI.instance.Show();
	}
	
	private void UpdateSlotPrices(){
		for(int i=0;i<labelSlotPrices.Length;i++){
			UILabel label = labelSlotPrices[i];
			// Every slot price label shows the same global slot price with a "$" prefix.
			label.text = "$" + GameConstants.slotPrice;
		}
	}
	
	/// <summary>
	/// Rolls back any preview first, so the colour goes on the committed core instance.
	/// </summary>
	public void PaintCore(Color color , int index){
		if(viewing){
			LoadFromCache();
		}
		
		selected_core.SetColor(color,index);
		
	}
}
