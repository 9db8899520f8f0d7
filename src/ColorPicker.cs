/*
 * Builds a clickable palette from the bot colors and lets the player choose which core color slot
 * to recolor. Clicking a swatch paints the selected slot, saves it through GameKeys and repaints
 * the garage model. Start wires these handlers and selects slot 0.
 */
using System;
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
	[SerializeField] private Garage m_garage;
	[SerializeField] private BotColors m_botColors;
	[SerializeField] private UITable m_table;
    [SerializeField] private UISprite m_colorSpritePrefab;
    [SerializeField] private UISprite[] m_colorDisplays;
	[SerializeField] private Transform m_colorSelectionPointer;


	private int m_colorIndex;



	private void Start ()
	{
		for (int i = 0; i < m_botColors.Colors.Length; i++)
		{
			// Forces alpha to 1 so swatches and painted colors are opaque.
			m_botColors.Colors[i].a = 1;
            UISprite color = NGUITools.AddChild(m_table.gameObject, m_colorSpritePrefab.gameObject).GetComponent<UISprite>();
			color.color = m_botColors.Colors[i];
            color.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate
            {
                // Reads m_colorIndex when clicked, so the swatch paints whichever slot is selected
                // then.
                SetColor(color.color, m_colorIndex);
            }));
            Destroy(color.GetComponent<UIButton>());
		}

        for (int i = 0; i < m_colorDisplays.Length; i++)
        {
            // Each closure needs its own copy, since the loop variable i is shared by all
            // iterations.
            int _index = i;
            m_colorDisplays[i].color = GameKeys.GetCoreColor(i);
            m_colorDisplays[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
            {
                SetIndex(_index);
            }));
        }

        m_table.Reposition();
        SetIndex(0);
	}



    private void SetIndex (int index)
	{
		m_colorIndex = index;
		// The index must fall within m_colorDisplays.
		m_colorSelectionPointer.position = m_colorDisplays[index].cachedTransform.position;
	}

    private void SetColor (Color color, int index)
	{
		m_colorDisplays[index].color = color;
		GameKeys.SetCoreColor(index, color);
		m_garage.PaintCore(color, index);
	}


    
	public void RandomScheme ()
	{
		int scheme = UnityEngine.Random.Range(0, m_botColors.ColorSchemes.Length);
		m_botColors.ColorSchemes[scheme].Color1.a = 1;
		m_botColors.ColorSchemes[scheme].Color2.a = 1;
		m_botColors.ColorSchemes[scheme].Color3.a = 1;
		// Writes slots 0 to 2, so m_colorDisplays needs at least three entries.
		SetColor(m_botColors.ColorSchemes[scheme].Color1, 0);
		SetColor(m_botColors.ColorSchemes[scheme].Color2, 1);
		SetColor(m_botColors.ColorSchemes[scheme].Color3, 2);
    }
}
