/*
 * Shakes the background once per stomp effect. It lifts the object by half the stomp distance,
 * then eases it back to where it stood when the shake began. The isStomping flag shares that start
 * position across stomps that overlap.
 */
using UnityEngine;

public class BackgroundContainerScript : MonoBehaviour 
{
	private Vector3 _stompStartPosition;
	private bool isStomping = false;

	void OnEnable()
	{
		Messenger.AddListener ( MessengerEvents.EFFECT_STOMP, OnStomp );
	}

	void OnDisable()
	{
		Messenger.RemoveListener ( MessengerEvents.EFFECT_STOMP, OnStomp );
	}

	void Update () 
	{
	
	}

	void OnStomp()
	{
		// we're already in the middle of an animation sequence - just move the existing sequence further
		if (!isStomping)
		{
			// The rest position is saved only when no shake is running. A stomp that arrives
			// mid-shake reuses it, so repeated stomps don't push the background steadily upward.
			_stompStartPosition = transform.localPosition;
		}

		isStomping = true;

		Vector3 destination = _stompStartPosition;
		destination.y += GiantMonsterEffectBehaviour.STOMP_DISTANCE / 2;

		// The callback is named by string. OnStompDown returns to the saved position, and
		// OnStompComplete then sets it exactly and clears the flag.
		gameObject.MoveTo ( destination, GiantMonsterEffectBehaviour.STOMP_SPEED, GiantMonsterEffectBehaviour.STOMP_EASE, "OnStompDown", true );
	}

	void OnStompDown()
	{
		gameObject.MoveTo ( _stompStartPosition, GiantMonsterEffectBehaviour.STOMP_SPEED, GiantMonsterEffectBehaviour.STOMP_EASE, "OnStompComplete", true );
	}

	void OnStompComplete()
	{
		transform.localPosition = _stompStartPosition;
		isStomping = false;
	}
}
