/*
 * Slides an info box panel down with one animation clip when the object is enabled, and can play
 * the same clip backwards to retract it. SlideDown polls every 0.1 s and starts the clip once
 * nothing is playing and the panel is not already down. animStart and animEnd record the pulled-up
 * and pulled-down states, and a drag handler stays subscribed while the object is enabled.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------
//
// 		InfoBoxSliderBehaviour
//
//--------------------------------------------

public class InfoBoxSliderBehaviour : MonoBehaviour
{
	public enum STATE
	{
		PULLED_UP = 0,
		PULLED_DOWN = 1,
	};

	const string ANIMATION_NAME = "MenuInfoBoxSlideAnimation";
	const float SWIPE_DELAY = 0.0f;

	STATE currentState;
	float animTimeLength;
	string animName;
	int animSpeed;
	float pastSwipe;
	/// <summary>
	/// Set once SlideDown has started the clip and cleared only in Awake, so a later enable finds
	/// it true and SlideDown ends without playing.
	/// </summary>
	bool canAnimate = false;
	int hotelId = 0;
	
	
	void Awake () 
	{
		hotelId = 0;
		canAnimate = false;
		pastSwipe = Time.time;
		animSpeed = 1;
		currentState = STATE.PULLED_UP;
		animName = ANIMATION_NAME;
		// Awake needs an animation clip with this name on the object, or the lookup here fails.
		animTimeLength = animation[animName].length;
	}

	void OnEnable()
	{
		StartCoroutine(SlideDown());
		// A new delegate for the same method compares equal to this one, so the -= in OnDisable
		// removes it.
		Gesture.onDraggingE += new Gesture.DraggingHandler(OnSwipe);
	}
	
	void OnDisable()
	{
		Gesture.onDraggingE -= new Gesture.DraggingHandler(OnSwipe);
	}

	void OnSwipe(DragInfo e)
	{
	}
	
	void Update () {
	}
	
	void animStart()
	{
		currentState = STATE.PULLED_UP;
	}
	
	void animEnd()
	{
		currentState = STATE.PULLED_DOWN;
	}
	
	void setHotel(int id)
	{
		hotelId = id;
	}
	
	IEnumerator SlideDown()
	{
		while (!canAnimate)
		{
			// SWIPE_DELAY is 0, so the time check only needs Time.time to have moved past the
			// value saved in Awake.
			if ((Time.time - pastSwipe > SWIPE_DELAY) && !animation.isPlaying && currentState != STATE.PULLED_DOWN)
			{
				animSpeed = 1;
				animation[ANIMATION_NAME].time = 0;
				animation[ANIMATION_NAME].speed = animSpeed;
				// Play() without a name starts the default clip, so the time and speed set above
				// apply only if that clip is ANIMATION_NAME.
				animation.Play();
				canAnimate = true;
				yield return null;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}


	/// <summary>
	/// Plays the clip backwards from its end; like SlideDown, it calls Play() without a name.
	/// </summary>
	void Retract()
	{
		animSpeed = -1;
		animation[animName].time = animTimeLength;
		animation[animName].speed = animSpeed;
		animation.Play();
	}
}
