using UnityEngine;

/// <summary>
/// The panel that offers credits for sale. Buying them is a store purchase, which this build
/// does not have, so the panel only opens and nothing is sold.
/// </summary>
public class CurrencyOfferUI : MonoBehaviour
{
	public static CurrencyOfferUI instance;

	[SerializeField] private GameObject m_panel;

	void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		m_panel.SetActive(true);
	}
}
