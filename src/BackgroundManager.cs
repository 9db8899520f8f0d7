using UnityEngine;

/// <summary>
/// The backdrops behind the menus. A selection is a set of bits, one per backdrop: 1 the garage,
/// 2 the shop, 4 the weapons view.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	public static BackgroundManager instance;

	[SerializeField] private GameObject[] m_backgrounds;

	void Awake()
	{
		instance = this;
	}

	public void SelectBackground(int background)
	{
		for (int i = 0; i < m_backgrounds.Length; i++)
		{
			m_backgrounds[i].SetActive((background & (1 << i)) != 0);
		}
	}
}
