/*
 * Starts and stops this object's animation; PossessionMid and PossessionEnd broadcast APPLY and
 * COMPLETE without requiring a listener.
 */
using UnityEngine;

public class PossessionEffectBehaviour : MonoBehaviour 
{
	public void Play()
	{
		animation.Play();
	}

	public void Stop()
	{
		animation.Stop();
	}

	private void PossessionMid()
	{
		Messenger.Broadcast("APPLY", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void PossessionEnd()
	{
		Messenger.Broadcast("COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
