using UnityEngine;

/// <summary>
/// Asks the player for a line of text. While open it shows the title and what is typed; Enter
/// closes it and hands the text to the callback.
/// </summary>
public class TextboxManager : MonoBehaviour
{
	public static TextboxManager instance;

	[SerializeField] private GameObject m_panel;
	[SerializeField] private UILabel m_labelTitle;
	[SerializeField] private UILabel m_labelText;

	private System.Action<string> m_callback;

	void Awake()
	{
		instance = this;
	}

	public void Open(string title, System.Action<string> callback)
	{
		m_labelTitle.text = title;
		m_labelText.text = string.Empty;
		m_callback = callback;
		m_panel.SetActive(true);
	}

	void Update()
	{
		if (!m_panel.activeSelf)
		{
			return;
		}
		string typed = Input.inputString;
		for (int i = 0; i < typed.Length; i++)
		{
			if (typed[i] == '\n')
			{
				m_panel.SetActive(false);
				m_callback(m_labelText.text);
				return;
			}
			m_labelText.text += typed[i];
		}
	}
}
