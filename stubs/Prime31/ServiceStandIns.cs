// Stands in for the way the Prime31 plug-ins (Facebook, Google billing) answer: the real plug-ins
// answer through their manager objects on a later frame, so their answers are queued here and the
// host delivers them by calling Pump() once a frame.
using System;
using System.Collections.Generic;

public static class ServiceStandIns
{
	static readonly List<Action> queued = new List<Action>();

	internal static void Later(Action answer)
	{
		queued.Add(answer);
	}

	/// <summary>
	/// Delivers the answers queued before this call; answers queued while they run wait for the
	/// next Pump. If one throws, the rest stay queued.
	/// </summary>
	public static void Pump()
	{
		int due = queued.Count;
		for(int i = 0; i < due; i++)
		{
			Action answer = queued[0];
			queued.RemoveAt(0);
			answer();
		}
	}

	/// <summary>
	/// Drops every undelivered answer.
	/// </summary>
	public static void Reset()
	{
		queued.Clear();
	}
}
