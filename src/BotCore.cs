using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bot's body. The part prefabs it is given are cloned and fitted at its slots; a clone goes
/// when its part is replaced or removed.
/// </summary>
public class BotCore : BotComponent
{
	public float health;
	public float speedFactor = 1f;
	/// <summary>
	/// Five entries, one per weapon slot, null where this core has no slot.
	/// </summary>
	public List<Transform> activePieceSlots = new List<Transform>();
	/// <summary>
	/// Slots below this index are open; the others open once bought for this core.
	/// </summary>
	public int freeSlots = 5;
	public bool canCustomizeWeapons = true;
	public bool canCustomizeMovementSystem = true;
	/// <summary>
	/// Price of each skin; a negative price means the skin is won, not bought.
	/// </summary>
	public int[] skinPrices;
	public string[] skinNames;

	[HideInInspector]
	public Transform cached_transform;
	// The skin and the three paint colours shown on the body.
	[HideInInspector]
	public int skin;
	[HideInInspector]
	public Color[] colors = new Color[3];

	BotMovementSystem m_movementSystem;
	BotSlotPiece[] m_activePieces = new BotSlotPiece[5];
	BotBattery m_battery;
	BotEnergyGenerator m_generator;

	void Awake()
	{
		cached_transform = transform;
	}

	/// <summary>
	/// The core's weight with all its fitted parts.
	/// </summary>
	public float weightTotal
	{
		get
		{
			float total = weight + PartWeight(m_movementSystem) + PartWeight(m_battery) + PartWeight(m_generator);
			for (int i = 0; i < m_activePieces.Length; i++)
			{
				total += PartWeight(m_activePieces[i]);
			}
			return total;
		}
	}

	public bool CheckSlotAvailable(int slot)
	{
		return slot < activePieceSlots.Count && activePieceSlots[slot] != null
			&& (slot < freeSlots || GameKeys.GetCoreAvailableSlot(id, slot) == 1);
	}

	/// <summary>
	/// Skin 0 is always available; the others once unlocked for this core's id.
	/// </summary>
	public bool CheckSkinAvailable(int skinIndex)
	{
		return skinIndex == 0 || GameKeys.CheckUnlockedSkin(id, skinIndex);
	}

	public void SetSkin(int skinIndex)
	{
		skin = skinIndex;
	}

	public void SetColor(Color color, int index)
	{
		colors[index] = color;
	}

	public void SetMovementSystem(BotMovementSystem movementSystem)
	{
		DestroyMovementSystem();
		m_movementSystem = Fit(movementSystem, cached_transform);
	}

	public void DestroyMovementSystem()
	{
		DestroyPart(m_movementSystem);
		m_movementSystem = null;
	}

	public void SetActiveSlotPiece(int slot, BotSlotPiece piece)
	{
		DestroyActiveSlotPiece(slot);
		m_activePieces[slot] = Fit(piece, activePieceSlots[slot]);
	}

	public void DestroyActiveSlotPiece(int slot)
	{
		DestroyPart(m_activePieces[slot]);
		m_activePieces[slot] = null;
	}

	public void SetBattery(BotBattery battery)
	{
		DestroyPart(m_battery);
		m_battery = Fit(battery, cached_transform);
	}

	public void SetGenerator(BotEnergyGenerator generator)
	{
		DestroyPart(m_generator);
		m_generator = Fit(generator, cached_transform);
	}

	public void DestroyAllPieces()
	{
		DestroyMovementSystem();
		for (int i = 0; i < m_activePieces.Length; i++)
		{
			DestroyActiveSlotPiece(i);
		}
		DestroyPart(m_battery);
		DestroyPart(m_generator);
	}

	static T Fit<T>(T prefab, Transform slot) where T : BotComponent
	{
		T part = (T)Instantiate(prefab);
		part.name = prefab.name;
		part.transform.parent = slot;
		part.transform.localPosition = Vector3.zero;
		return part;
	}

	static void DestroyPart(BotComponent part)
	{
		if (part)
		{
			Destroy(part.gameObject);
		}
	}

	static float PartWeight(BotComponent part)
	{
		return part ? part.weight : 0f;
	}
}
