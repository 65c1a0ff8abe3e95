/*
 * Sends ANIMATE_TILE_SCORE, which moves the multiplier effect's tile-score countdown on by one
 * step.
 */
using UnityEngine;

public class MultiplierEffectBehaviourHelper : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void AnimateTileScoreCall() {
		Messenger.Broadcast(MultiplierEffectBehaviour.ANIMATE_TILE_SCORE, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
