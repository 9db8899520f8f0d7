// Stand-in for NGUI: a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback m_callback;

	public EventDelegate(Callback call)
	{
		m_callback = call;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.m_callback();
		}
	}
}
