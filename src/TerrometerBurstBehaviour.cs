/*
 * AnimationComplete broadcasts TERROMETER_SKULL_BURST_COMPLETE, and the skull button answers by
 * stopping and hiding its burst group.
 */
using UnityEngine;

public class TerrometerBurstBehaviour : MonoBehaviour 
{
	void AnimationComplete()
	{
		Messenger.Broadcast("TERROMETER_SKULL_BURST_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
