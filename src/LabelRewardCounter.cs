/*
 * Animates a label counting up from a start value, playing a step sound at each increment, then
 * calls a finish callback.
 */
using UnityEngine;
using System.Collections;

public class LabelRewardCounter : MonoBehaviour 
{
	[SerializeField]
	UILabel m_label;
	[SerializeField]
	AudioClip m_stepSound;

	void Awake()
	{
		if(m_label == null)
		{
			m_label = GetComponent<UILabel>();
		}
	}

	public void Count(int startValue, int finalValue, int stepSize, float stepInterval, System.Action finishAction)
	{
		StartCoroutine(CountAnimation(startValue, finalValue, stepSize, stepInterval, finishAction));
	}

	IEnumerator CountAnimation(int startValue, int finalValue, int stepSize, float stepInterval, System.Action finishAction)
	{
		m_label.text = startValue.ToString();
        int currentValue = startValue;
        // The last step may overshoot: counting 0 to 10 by 3 shows 3, 6, 9, 12, after which the
        // label is set to exactly 10 once finishAction has run.
        while (currentValue < finalValue)
		{
            currentValue += stepSize;
            m_label.text = currentValue.ToString();
			AudioManager.instance.PlaySound(this.gameObject, null, m_stepSound, 0f, false, false);
			yield return new WaitForSeconds(stepInterval);	//seconds till next +
		}
		finishAction();
        m_label.text = finalValue.ToString();
	}
}
