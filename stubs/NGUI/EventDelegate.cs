// Stand-in for NGUI's EventDelegate: a callback kept in a list and run from it.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot = false;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	/// <summary>
	/// A null callback throws here; NGUI skips it.
	/// </summary>
	public void Execute() { mCallback(); }

	public bool Equals(Callback call) { return mCallback == call; }

	// Runs the list as it stands: one-shot delegates leave it, those added meanwhile wait for the next run.
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			if (del.oneShot)
				list.Remove(del);
			del.Execute();
		}
	}

	public static void Add(List<EventDelegate> list, Callback call, bool oneShot)
	{
		if (!list.Exists(del => del.Equals(call)))
			list.Add(new EventDelegate(call) { oneShot = oneShot });
	}
}
