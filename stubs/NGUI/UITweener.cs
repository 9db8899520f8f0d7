// Stand-in for NGUI: an animation from 0 to 1 over duration seconds, advanced each frame while
// enabled. This base animates nothing itself; TweenRotation turns its transform. A Once tween
// runs its onFinished list when it reaches either end.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		PingPong
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float m_factor;
	float m_direction = 1f;

	public void Play(bool forward)
	{
		m_direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void ResetToBeginning()
	{
		m_factor = m_direction > 0 ? 0f : 1f;
		Sample(m_factor);
	}

	void Update()
	{
		m_factor += duration > 0 ? m_direction * Time.deltaTime / duration : m_direction;
		if (style == Style.Once && (m_factor >= 1f || m_factor <= 0f))
		{
			m_factor = Mathf.Clamp01(m_factor);
			enabled = false;
		}
		else if (style == Style.PingPong && (m_factor > 1f || m_factor < 0f))
		{
			m_factor = m_factor > 1f ? 2f - m_factor : -m_factor;
			m_direction = -m_direction;
		}
		Sample(m_factor);
		if (!enabled)
		{
			EventDelegate.Execute(onFinished);
		}
	}

	protected virtual void Sample(float factor)
	{
	}
}
