/*
 * Steps a menu item through a chain of named animation clips, one state at a time, toward a target
 * state. SetAnimationState records the target and calls AnimationComplete. Each AnimationComplete
 * call either plays the next clip forward or plays the previous clip backwards, so the chain
 * continues only if AnimationComplete is called again when each clip ends. Move picks a target one
 * step away and wraps at either end, and the moveTo methods jump straight to a clip's last frame.
 * Other methods broadcast HOTEL_CHOSEN or hide the object depending on isReverse.
 */
using UnityEngine;

//--------------------------------------------
//
// 		HotelChoiceButton
//
//--------------------------------------------

public class HotelChoiceButton : MonoBehaviour 
{
	/// <summary>
	/// Values double as indices into animationNames, and IsAnimationAtEnd treats the first and last
	/// values as the ends.
	/// </summary>
	public enum ANIMATION_STATE
	{
		MENU_START = 0,
		MENU_TO_START,
		MENU_START_TO_MIDDLE,
		MENU_MIDDLE_TO_END,
		MENU_TO_END,
	};
	
	/// <summary>
	/// Index 0 has no clip: forward play never lands on it, and reverse play uses the clip one
	/// index higher.
	/// </summary>
	string[] animationNames = new string[]{
		"", //Otherwise we get null reference
		"MenuToStart",
		"MenuStartToMiddle",
		"MenuMiddleToEnd",
		"MenuToEnd"
	};

	public int hotelID = 0;
	public bool isReverse = false;
	/// <summary>
	/// While true, the next AnimationComplete in MENU_START_TO_MIDDLE only clears this flag and
	/// returns. It is set in Awake and moveToMiddle.
	/// </summary>
	public bool firstRun = false;
	
	ANIMATION_STATE currentAnimationState;
	ANIMATION_STATE targetAnimationState;
	public string displayName = "";

	tk2dTextMesh txtName;
	
	/// <summary>
	/// The object starts inactive, so Start and setDisplayName run only on its first activation.
	/// </summary>
	void Awake () 
	{
		currentAnimationState = ANIMATION_STATE.MENU_START;
		gameObject.SetActive(false);
		firstRun = true;
	}
	
	void Start () 
	{
		setDisplayName();
	}
	
	void OnEnable () 
	{
	}
	
	void Update () 
	{
	}
	
	void AnimationComplete()
	{
		
		if (firstRun)
		{
			if (currentAnimationState == ANIMATION_STATE.MENU_START_TO_MIDDLE)
			{
				firstRun = false;
				return;	
			}
		}
			// Every call that gets past the firstRun check activates the object before deciding
			// anything.
			gameObject.SetActive(true);			
		
		
		int animSpeed = 1;
		float animTimeLength = 0f;
		
		// Once the target is reached the chain stops; at either end, when not reversing, the
		// object is hidden again.
		if (currentAnimationState != targetAnimationState)//in the middle of going somewhere
		{
		}
		else
		{
			//delete if we are at the only reason we made the start visible was so we can see the animation 
			if (IsAnimationAtEnd() && !isReverse)
			{
				gameObject.SetActive(false);
			}
			
			return;
			//InfoBoxBehavior is activaed in the animation
			//animation of the info box is also here as animation
		}
		
		
		//get the next animation
		if ((int)currentAnimationState > (int)targetAnimationState)
		{
			// Going backwards replays the current state's clip at speed -1 from its end. Example:
			// current 3 with target 1 leaves current at 2 and plays MenuMiddleToEnd backwards.
			isReverse = true;
			animSpeed = -1;
			string animName = animationNames[(int)currentAnimationState];
			animTimeLength = animation[animName].length;
		}
		else
		{
			// Going forward plays the next state's clip at speed 1 from time 0. Example: current 0
			// with target 2 plays MenuToStart and leaves current at 1.
			isReverse = false;
		}
		
		currentAnimationState = getNextAnimationState();
		PlayAnimation(animationNames[(int)currentAnimationState], animSpeed, animTimeLength);
		
	}
	
	/// <summary>
	/// Hides the object when running backwards and does nothing going forward.
	/// </summary>
	void AnimStartIfReverse ()
	{
		if (isReverse)
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// In reverse, the clip comes from one index above the new current state, the clip that led
	/// into it, and the name argument is replaced.
	/// </summary>
	void PlayAnimation(string name, int speed, float myTime)
	{
		var stateNum = (int)currentAnimationState;
		if (isReverse)
		{
			stateNum++;
			name = animationNames[stateNum];
		}
		
		
		animation[name].speed = speed;
		animation[name].time = myTime;
		animation.Play(name);
	}
	
	/// <summary>
	/// True at MENU_START or MENU_TO_END; the last index is taken from the enum's name count.
	/// </summary>
	bool IsAnimationAtEnd()
	{
		return (int)currentAnimationState == 0 || (int)currentAnimationState == System.Enum.GetNames(typeof(ANIMATION_STATE)).Length-1;
	}
	
	ANIMATION_STATE getNextAnimationState()
	{
		int anim = (int)currentAnimationState;
		if (isReverse)
		{
			anim--;
		}
		else
		{
			anim++;
		}
		
		return (ANIMATION_STATE)anim;
	}

	
	/// <summary>
	/// Broadcasts only when moving forward, and StartInfoBoxReverse only when moving backwards.
	/// Neither broadcast requires a listener.
	/// </summary>
	void StartInfoBox()
	{
		if (!isReverse)
		{
			Messenger<int>.Broadcast("HOTEL_CHOSEN", hotelID, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	void StartInfoBoxReverse()
	{
		if (isReverse)
		{
			Messenger<int>.Broadcast("HOTEL_CHOSEN", hotelID, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	private void setDisplayName()
	{
		txtName = transform.gameObject.GetComponentInChildren<tk2dTextMesh>();
		
		txtName.text = displayName.ToUpper();
		txtName.Commit();
	}
	
	/// <summary>
	/// Setting this changes the state without playing any clip.
	/// </summary>
	public ANIMATION_STATE CurrentAnimation
	{
		get { return currentAnimationState; }
		set { currentAnimationState = value; }
	}
	

	public void ChooseHotel()
	{
	}
	
	//PUBLIC FUNCTIONS
	public void SetAnimationState (ANIMATION_STATE state)
	{
		targetAnimationState = state;
		AnimationComplete();
	}
	
	/// <summary>
	/// Wraps first: forward from MENU_TO_END restarts at MENU_START, and reverse from MENU_START
	/// jumps to MENU_TO_END. It then targets the neighbouring state, so each call advances one
	/// clip. Example: Move(true) at MENU_START sets current to 4 and targets 3.
	/// </summary>
	public void Move(bool r)
	{
		isReverse = r;
		
		if(currentAnimationState == ANIMATION_STATE.MENU_TO_END && !isReverse)
		{
			currentAnimationState = ANIMATION_STATE.MENU_START;
		}
		else if((int)currentAnimationState == 0 && isReverse)
		{
			currentAnimationState = ANIMATION_STATE.MENU_TO_END;
		}
		
		var newState = currentAnimationState;

		if(isReverse && (int)currentAnimationState != 0)
		{
			var newStateVal = (int)newState -1;
			newState = (ANIMATION_STATE)newStateVal;
			SetAnimationState((ANIMATION_STATE)newStateVal);
		}
		else if((int)currentAnimationState !=  System.Enum.GetNames(typeof(ANIMATION_STATE)).Length-1)
		{
			var newStateVal = (int)newState + 1;
			newState = (ANIMATION_STATE)newStateVal;
			SetAnimationState((ANIMATION_STATE)newStateVal);	
		}
	}
	
	/// <summary>
	/// moveToEnd, moveToMiddle and moveToStart set the clip's time to its length before Play, so
	/// the object shows that clip's final pose, and currentAnimationState is set to match.
	/// </summary>
	public void moveToEnd()
	{
		gameObject.SetActive(true);
		
		animation["MenuMiddleToEnd"].time = animation["MenuMiddleToEnd"].length;
		animation.Play("MenuMiddleToEnd");
		
		currentAnimationState = ANIMATION_STATE.MENU_MIDDLE_TO_END;
		
	}
	
	public void moveToMiddle()
	{
		// Makes the next AnimationComplete in this state only clear the flag.
		firstRun = true;
		
		gameObject.SetActive(true);
		
		animation["MenuStartToMiddle"].time = animation["MenuStartToMiddle"].length;
		animation.Play("MenuStartToMiddle");
		
		currentAnimationState = ANIMATION_STATE.MENU_START_TO_MIDDLE;
		
	}
	
	public void moveToStart()
	{
		gameObject.SetActive(true);
		
		animation["MenuToStart"].time = animation["MenuToStart"].length;
		animation.Play("MenuToStart");
		
		currentAnimationState = ANIMATION_STATE.MENU_TO_START;
	}
}
