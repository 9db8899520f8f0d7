using UnityEngine;

/// <summary>
/// The labels that show the player's credits.
/// </summary>
public class CreditsLabelManager : MonoBehaviour
{
	public static CreditsLabelManager instance;

	[SerializeField] private UILabel[] m_labels;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UpdateLabels();
	}

	public void UpdateLabels()
	{
		for (int i = 0; i < m_labels.Length; i++)
		{
			m_labels[i].text = GameKeys.GetPlayerCredits().ToString();
		}
	}
}
