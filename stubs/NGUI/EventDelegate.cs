// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null) list[i].Execute();
		}
	}
}
