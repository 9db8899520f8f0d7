using UnityEngine;

/// <summary>
/// A message with one or two buttons. A button closes the popup and then runs its action, so the
/// action may open another popup.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public delegate void ButtonAction();

	public static PopupManager instance;

	[SerializeField] private GameObject m_panel;
	[SerializeField] private UILabel m_labelMessage;
	[SerializeField] private UIButton m_button1;
	[SerializeField] private UIButton m_button2;
	[SerializeField] private UILabel m_labelButton1;
	[SerializeField] private UILabel m_labelButton2;

	private ButtonAction m_action1;
	private ButtonAction m_action2;

	void Awake()
	{
		instance = this;
		m_button1.onClick.Add(new EventDelegate(delegate
		{
			Press(m_action1);
		}));
		m_button2.onClick.Add(new EventDelegate(delegate
		{
			Press(m_action2);
		}));
	}

	/// <summary>
	/// A null action only closes the popup. An empty label2 shows the first button alone.
	/// </summary>
	public void Show(string message, ButtonAction action1, string label1, ButtonAction action2, string label2)
	{
		m_labelMessage.text = message;
		m_action1 = action1;
		m_action2 = action2;
		m_labelButton1.text = label1;
		m_labelButton2.text = label2;
		m_button2.gameObject.SetActive(!string.IsNullOrEmpty(label2));
		m_panel.SetActive(true);
	}

	private void Press(ButtonAction action)
	{
		m_panel.SetActive(false);
		if (action != null)
		{
			action();
		}
	}
}
