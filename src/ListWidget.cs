/*
 * Drives one entry of a scrolling list: SetupWidget fills its sprite, name, price and level bar
 * and stores the index and a receiver object, and touches on the entry reach that receiver as
 * messages carrying the index. A click highlights the entry and sends the pressed event, while a
 * rightward drag past a threshold sends the dragging event. Highlight colors swap between the
 * Inspector colors and those captured in Awake.
 */
using UnityEngine;

public class ListWidget : MonoBehaviour
{
	public UISprite texture;
	public UILabel labelName;
	public UILabel labelPrice;
	public UISlider levelSlider;
	public string prefabName;
	public int m_index;
	public UIDragScrollView dragPanelContents;
	public UISprite backgroundPressed;
	public string m_pressedEvent = "SetPressed";
	public string m_draggingEvent = "SetDragging";
	public UITweener[] tweenEvidence;

	public Color colorBackgroundPressed = Color.white;
	public Color colorTextPressed = Color.black;
	Color colorBackgroundStandard;
	Color colorTextStandard;
	GameObject m_eventReceiver;
	bool m_pressed;
	Vector2 m_dragAmount = Vector2.zero;

	// Use this for initialization
	void Awake()
	{
		// Captures the starting colors so Unselect and SetSelected(false) can restore them.
		colorBackgroundStandard = backgroundPressed.color;
		colorTextStandard = labelName.color;

		// With no joystick connected, any child UICenterOnSelect is removed.
		if (Input.GetJoystickNames().Length == 0)
		{
			UICenterOnSelect c = GetComponentInChildren<UICenterOnSelect>();
			if (c != null)
			{
				Destroy(c);
			}
		}
	}

	public void SetupWidget(int index, string mTex, string mName, int mPrice, int level, string mPrefabName, GameObject eventReceiver)
	{
		m_index = index;
		m_eventReceiver = eventReceiver;
		
		texture.spriteName = mTex;
		texture.MakePixelPerfect();
		
		// Scaled after MakePixelPerfect, so the sprite shows at half its native size.
		texture.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
		labelName.text = mName;
		prefabName = mPrefabName;
		
		if(labelPrice != null)
			labelPrice.text = "$" + mPrice.ToString();

		if(levelSlider != null)
		{
			// Level maps onto the 0 to 1 slider in fifths, e.g. level 3 gives 0.6.
			levelSlider.value = level / 5f;
		}
	}
	
	void OnPress(bool pressed)
	{
		if (m_eventReceiver == null) return;
		
		if (pressed)
		{
			m_dragAmount = Vector2.zero;
		}
		m_pressed = pressed;
	}


	void OnDrag(Vector2 delta)
	{

		if (m_pressed)
		{
			m_dragAmount += delta;

			// Only rightward movement counts: the summed x must pass 25 units, and m_pressed is
			// then cleared so the event fires once per press.
			if (m_dragAmount.x > 25)
			{

				if (!string.IsNullOrEmpty(m_draggingEvent))
				{
					m_eventReceiver.SendMessage(m_draggingEvent, m_index, SendMessageOptions.DontRequireReceiver);
				}

				m_pressed = false;
			}
		}
	}

	public void Select()
	{
		backgroundPressed.color = colorBackgroundPressed;
		labelName.color = colorTextPressed;
	}

	public void Unselect()
	{
		backgroundPressed.color = colorBackgroundStandard;
		labelName.color = colorTextStandard;
	}
	
	void OnClick()
	{
		Select();
		if (m_eventReceiver)
		{
			m_eventReceiver.SendMessage(m_pressedEvent, m_index, SendMessageOptions.DontRequireReceiver);
		}
	}
	

	void OnSelect(bool isSelected)
	{
		if (isSelected == true)
		{
		}
	}

	public void SetSelected(bool active)
	{
		if (active)
		{
			// Stops the highlight tweens before showing the selected colors.
			SetInEvidence(false);
            backgroundPressed.color = colorBackgroundPressed;
			labelName.color = colorTextPressed;
		}
		else
		{
			backgroundPressed.color = colorBackgroundStandard;
			labelName.color = colorTextStandard;
		}
	}

	public void SetInEvidence(bool evidence)
	{
		if(tweenEvidence == null || tweenEvidence.Length == 0)
		{
			return;
		}
		if(evidence)
		{
			for(int i=0;i<tweenEvidence.Length;i++)
			{
				tweenEvidence[i].PlayForward();

			}
		}
		else
		{
			for(int i=0;i<tweenEvidence.Length;i++)
			{
				// Rewinding and disabling returns each tween to its start state and halts it.
				tweenEvidence[i].ResetToBeginning();
				tweenEvidence[i].enabled = false;
			}
		}
	}

	public void Upgrade()
	{
		OnSelect(true);
		// The pressed event with the index reaches the receiver before CheckUpgrade does.
		m_eventReceiver.SendMessage(m_pressedEvent, m_index, SendMessageOptions.DontRequireReceiver);
		m_eventReceiver.SendMessage("CheckUpgrade", SendMessageOptions.DontRequireReceiver);
	}

	public void BuyShop()
	{
		OnSelect(true);
		m_eventReceiver.SendMessage("BuyShop", SendMessageOptions.DontRequireReceiver);
	}
}
