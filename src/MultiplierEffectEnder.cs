/*
 * Sends ANIMATE_MULTIPLIER_END, which makes the multiplier effect play its fade-out.
 */
using UnityEngine;

public class MultiplierEffectEnder : MonoBehaviour
{
	void AnimateMultiplierEnd ()
	{
		Messenger.Broadcast(MultiplierEffectBehaviour.ANIMATE_MULTIPLIER_END, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
