/*
 * Drives a three-bar meter for the scare value: each bar slides up from a hidden start by its own
 * height as scare rises through its tier (0 to level1Threshold, then level2Threshold, then
 * level3Threshold) and slides back as it falls. UPDATE_SCARE values go through SetScare, which
 * queues values that arrive while bars are moving. A change crossing tiers is split into
 * single-bar moves: SetTierBarPosition tweens one bar, its completion callback broadcasts
 * TERROMETER_TIER_BAR_MOVE_COMPLETE, and OnTierBarMoveComplete moves the next bar with the
 * leftover remainingScare or, once that is zero, starts the next queued value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TerrometerBehaviour : MonoBehaviour {

	/// <summary>
	/// One skull button per tier, indexed 0 to 2; each needs a TerrometerSkullButton component.
	/// </summary>
	public GameObject[] tierButtons;

	public GameObject tier1Bar;
	public GameObject tier2Bar;
	public GameObject tier3Bar;

	public TalismanIcon talismanIcon;

	public tk2dSprite talismanBackDrop;
	public tk2dSprite talismanHighlight;
	public tk2dSprite talismanShade;

	/// <summary>
	/// Seconds for one bar move; a change spanning several bars takes this long per bar.
	/// </summary>
	private float speed = 0.3f;

	/// <summary>
	/// Empty position and height of each bar, captured once in Start; a bar's full position is its
	/// start plus its height.
	/// </summary>
	private Vector3 _tier1BarStartPosition;
	private float _tier1BarHeight;
	
	private Vector3 _tier2BarStartPosition;
	private float _tier2BarHeight;
	
	private Vector3 _tier3BarStartPosition;
	private float _tier3BarHeight;
	
	private TalismanInfo talismanInfo;

	private TalismanVO.TIER _currentTier;
	private TalismanVO.TIER _previousTier;

	/// <summary>
	/// previousScare is the running value the bars show, advanced by each bar move; remainingScare
	/// is the signed amount still to apply to reach currentScare.
	/// </summary>
	private int previousScare;
	private int currentScare;
	private int remainingScare;

	/// <summary>
	/// Pending scare values as boxed ints. When firstInQueue is set and the value in progress was
	/// queued, it is the front entry and is dropped once its move finishes.
	/// </summary>
	private Queue _scareQueue;
	/// <summary>
	/// waitForQueuedScare makes SetScare hold new values; isQueuedScare marks a call coming from
	/// the queue so it is neither queued again nor held.
	/// </summary>
	private bool waitForQueuedScare;
	private bool firstInQueue;
	private bool isQueuedScare;
	
	public GameObject talismanFlash;


	public tk2dSprite meterFrame;
	
	public static string ANIMATE_TALISMAN_FLASH = "ANIMATE_TALISMAN_FLASH";
	
	void Start () {
		_scareQueue = new Queue();
		
		Messenger<TalismanVO.TIER>.AddListener("TERROMETER_TIER_BAR_MOVE_COMPLETE", OnTierBarMoveComplete);
        Messenger<int>.AddListener("UPDATE_SCARE", SetScare);
        Messenger.AddListener("HIDE_SCARE_METER", OnHideScareMeter);
		
		Messenger.AddListener(ANIMATE_TALISMAN_FLASH, AnimateTalismanFlash);

		// Loaded before SetScare(0) below, which reads its thresholds.
		talismanInfo = SessionModel.Instance.talismanVO.GetTalismanInfoById((int)GameModel.Instance.talismanType);
		
		// Hide all other bars.
		_tier1BarStartPosition = tier1Bar.transform.localPosition;
		_tier1BarHeight = tier1Bar.GetComponent<tk2dSprite>().renderer.bounds.size.y;

		// Each bar is shifted down by its own height so it starts empty; tier 1 stays visible,
		// tiers 2 and 3 stay hidden until moved.
		_tier1BarStartPosition.y -= _tier1BarHeight;
		tier1Bar.transform.localPosition = _tier1BarStartPosition;
				 
		_tier2BarStartPosition = tier2Bar.transform.localPosition;
		_tier2BarHeight = tier2Bar.GetComponent<tk2dSprite>().renderer.bounds.size.y;
		
		_tier2BarStartPosition.y -= _tier2BarHeight;
		tier2Bar.transform.localPosition = _tier2BarStartPosition;
		tier2Bar.renderer.enabled = false;
		
		_tier3BarStartPosition = tier3Bar.transform.localPosition;
		_tier3BarHeight = tier3Bar.GetComponent<tk2dSprite>().renderer.bounds.size.y;
		
		_tier3BarStartPosition.y -= _tier3BarHeight;
		tier3Bar.transform.localPosition = _tier3BarStartPosition;
		tier3Bar.renderer.enabled = false;
		
		// Initialize the Terrometer to its beginning state.
		SetScare(0);
		
		
		SetTalismanIcon();
		
		DebugConsole.RegisterCommand("AddScare", GameModel.Instance.AddScare);

        // Levels without the meter deactivate it after setup; its listeners stay registered until
        // OnDestroy.
        if (!PlayerProfileModel.Instance.currentLevel.enableScareMeter)
        {
            OnHideScareMeter();
        }
	}
    void OnDestroy()
    {
        Messenger<TalismanVO.TIER>.RemoveListener("TERROMETER_TIER_BAR_MOVE_COMPLETE", OnTierBarMoveComplete);
        Messenger<int>.RemoveListener("UPDATE_SCARE", SetScare);
        Messenger.RemoveListener("HIDE_SCARE_METER", OnHideScareMeter);

        Messenger.RemoveListener(ANIMATE_TALISMAN_FLASH, AnimateTalismanFlash);

    }
	void SetTalismanIcon()
	{
		// The icon comes from the session's talisman type, while talismanInfo in Start is looked
		// up by GameModel's type.
		TalismanInfo info = SessionModel.Instance.talismanVO.talismans[(int)SessionModel.Instance.talismanType];
		talismanIcon.SetTalisman(((Talisman.TYPE)(info.id)).ToString());
	}
	
	void OnHideScareMeter()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Input is clamped to 0..level3Threshold. Trace from idle: SetScare(5) queues [5] and animates
	/// at once with firstInQueue set. SetScare(8) during that move queues [5,8], sets
	/// waitForQueuedScare and returns. When the move ends, OnTierBarMoveComplete drops 5, dequeues
	/// 8 and re-enters here with isQueuedScare set.
	/// </summary>
	void SetScare(int scare)
	{
		if(scare < 0)
		{
			scare = 0;
		}
		else if(scare > talismanInfo.level3Threshold)
		{
			scare = talismanInfo.level3Threshold;
		}
		
		// If already fighting against a scare, then enqueue new scare value until fight is over.
		if(!isQueuedScare && scare != 0)
		{
			_scareQueue.Enqueue(scare);
		}
		
		// Wait for queued scares only if queue has more than on scare in it. Ignore this scenario when 
		// called recursively with a queued scare value.
		if(_scareQueue.Count > 1)
		{
			waitForQueuedScare = true;
		}
		
		// If queued scares are waiting, then wait for all queued scare to complete before processing this scare.
		// Process this scare when already working on a queued scare.
		if(!waitForQueuedScare || isQueuedScare)
		{
			if(!isQueuedScare)
			{
				firstInQueue = true;
			}
			
			// Remove first value in queue when queued scare value is max scare value to keep the queue fluid.
			if(scare == talismanInfo.level3Threshold && !isQueuedScare && _scareQueue.Count > 0)
			{
				_scareQueue.Dequeue();
			}
			
			isQueuedScare = false;
			previousScare = currentScare;
			currentScare = scare;
			remainingScare = currentScare - previousScare;
			
			_previousTier = _currentTier;
			
			// Tiers by range, e.g. with thresholds 10, 20, 30: 0..9 is TIER_1, 10..19 is TIER_2
			// and 20..30 is TIER_3.
			if(currentScare >= talismanInfo.level2Threshold)
			{
				_currentTier = TalismanVO.TIER.TIER_3;
			}
			else if (currentScare >= talismanInfo.level1Threshold)
			{
				_currentTier = TalismanVO.TIER.TIER_2;
			}
			else
			{
				_currentTier = TalismanVO.TIER.TIER_1;
			}
				
			MoveBars();
			
		}
	}
	
	void SetQueuedScare(int scare)
	{
		SetScare(scare);
	}
	
	// Move Terrometer bars based on current tier and requested scare change to accumulate a new value.
	void MoveBars()
	{	
		switch(_currentTier)
		{
			// Rising into tier 3 starts with the lowest bar that is not yet full, and
			// OnTierBarMoveComplete carries the rest upward; falling always starts at the tier-3
			// bar.
			case TalismanVO.TIER.TIER_3:
				if(remainingScare > 0)
				{
					// Rounded down so a bar sitting a fraction below its full position after float
					// drift still counts as full.
					if(tier1Bar.transform.localPosition.y < Mathf.Floor(_tier1BarStartPosition.y + _tier1BarHeight))
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_1, remainingScare);
					}
					else if(tier2Bar.transform.localPosition.y < Mathf.Floor(_tier2BarStartPosition.y + _tier2BarHeight))
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					}
					else
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
					}
				}
				else if(remainingScare < 0)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
				}
				
				break;
				
			// In tier 2 a tier-3 bar still above its start is moved before the tier-2 bar, in
			// either direction, though an unfilled tier-1 bar comes first when rising.
			case TalismanVO.TIER.TIER_2:
				
				if(remainingScare > 0)
				{
					if(tier1Bar.transform.localPosition.y < Mathf.Floor(_tier1BarStartPosition.y + _tier1BarHeight))
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_1, remainingScare);
					}
					else if(tier3Bar.transform.localPosition.y > (_tier3BarStartPosition.y))
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
					}
					else
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					}
				}
				else if(remainingScare < 0)
				{
					if(tier3Bar.transform.localPosition.y > (_tier3BarStartPosition.y))
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
					}
					else
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					}
				}
				

				break;
				
			// Falling into tier 1 drains the highest bar that still shows fill; rising only moves
			// the tier-1 bar.
			case TalismanVO.TIER.TIER_1:
				
				if(remainingScare < 0)
				{
					if(tier3Bar.transform.localPosition.y > _tier3BarStartPosition.y)
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
					}
					else if(tier2Bar.transform.localPosition.y > _tier2BarStartPosition.y)
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					}
					else
					{
						SetTierBarPosition(TalismanVO.TIER.TIER_1, remainingScare);
					}
				}
				else if(remainingScare > 0)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_1, remainingScare);
				}
				
				break;
				
			default:
				break;
		}
	}
	
	/// <summary>
	/// Moves one bar by the part of barChangeValue that fits its tier and books that part against
	/// remainingScare and previousScare. Example with level1Threshold 10 and a 100-unit bar: one
	/// scare is 10 units, so +4 from previousScare 8 is cut to +2, the bar rises 20 units, and
	/// remainingScare keeps 2 for the tier-2 bar.
	/// </summary>
	void SetTierBarPosition(TalismanVO.TIER tier, int barChangeValue)
	{
		GameObject barToMove;
		float barEnd;
		float barStart;
		string messengerCallback;

		// Moving a bar hides the bars above it; a bar is shown again only when it is moved.
		switch(tier)
		{
			case TalismanVO.TIER.TIER_3:
				tier3Bar.renderer.enabled = true;
				barEnd = _tier3BarStartPosition.y + _tier3BarHeight;
				barStart = _tier3BarStartPosition.y;
				barToMove = tier3Bar;
				messengerCallback = "OnTier3BarUpdateComplete";
				barChangeValue = GetAdjustedDifference(barChangeValue, TalismanVO.TIER.TIER_3);
				break;
			
			case TalismanVO.TIER.TIER_2:
				tier2Bar.renderer.enabled = true;
				tier3Bar.renderer.enabled = false;
				barEnd = _tier2BarStartPosition.y + _tier2BarHeight;
				barStart = _tier2BarStartPosition.y;
				barToMove = tier2Bar;
				messengerCallback = "OnTier2BarUpdateComplete";
				barChangeValue = GetAdjustedDifference(barChangeValue, TalismanVO.TIER.TIER_2);
				break;
			case TalismanVO.TIER.TIER_1:
			default:
				tier2Bar.renderer.enabled = false;
				tier3Bar.renderer.enabled = false;
				barEnd = _tier1BarStartPosition.y + _tier1BarHeight;
				barStart = _tier1BarStartPosition.y;
				barToMove = tier1Bar;
				messengerCallback = "OnTier1BarUpdateComplete";
				barChangeValue = GetAdjustedDifference(barChangeValue, TalismanVO.TIER.TIER_1);
				break;
		}
		
		int tierScareThreshold = GetAdjustedThreshold(tier);
		
		remainingScare -= barChangeValue;
		previousScare += barChangeValue; // Save value to determine if next bar needs to be moved.
		
		float barUnitHeight = (barEnd - barStart) / tierScareThreshold;
		
		Vector3 barPosition = barToMove.transform.localPosition;
		barPosition.y += barUnitHeight * barChangeValue;		
		
		// Keeps the bar between its empty and full positions, which also bounds a tier-1 drain
		// that GetAdjustedDifference leaves uncut.
		if(barPosition.y > barEnd)
		{
			barPosition.y = barEnd;
		}
		else if(barPosition.y < barStart)
		{
			barPosition.y = barStart;
		}
		
		// The completion callback runs on this object and reports the bar's tier; the tween runs
		// even for a zero change, so the chain still advances.
		iTween.MoveTo(barToMove, iTween.Hash("position", barPosition, "time", speed, "easetype", iTween.EaseType.linear, "oncomplete", messengerCallback, "oncompletetarget", gameObject, "onupdate", "OnBarUpdate", "islocal", true));
		
	} // End SetTierBarPosition
	
	// Get values that are adjusted based on the bar threshold level.
	int GetAdjustedDifference(int difference, TalismanVO.TIER tier)
	{
		switch(tier)
		{
			// Rising values are cut at the tier's top and falling ones at its bottom. Example with
			// thresholds 20 and 30: previousScare 25 with +10 gives +5, and previousScare 25 with
			// -10 gives -5, leaving -5 for the tier-2 bar.
			case TalismanVO.TIER.TIER_3:
				if(difference > 0)
				{
					// Adds scares onto the red bar.
					if(previousScare + difference > talismanInfo.level3Threshold)
					{
						return Mathf.Abs(talismanInfo.level3Threshold - previousScare);
					}
					else
					{
						return Mathf.Abs(difference);
					}
				}
				else
				{
					// Removes scares from the red bar.
					if(previousScare + difference < talismanInfo.level2Threshold)
					{
						return talismanInfo.level2Threshold - previousScare;	
					}
					else
					{
						return difference;
					}
				}
			case TalismanVO.TIER.TIER_2:
				if(difference > 0)
				{
					// Adds scares onto the orange bar.
					if(previousScare + difference > talismanInfo.level2Threshold)
					{
						return Mathf.Abs(talismanInfo.level2Threshold - previousScare);
					}
					else
					{
						return Mathf.Abs(difference);
					}
				}
				else
				{
					// Removes scares from the orange bar.
					if(previousScare + difference < talismanInfo.level1Threshold)
					{
						return talismanInfo.level1Threshold - previousScare;	
					}
					else
					{
						return difference;
					}
				}
			case TalismanVO.TIER.TIER_1:
			default:
				if(difference > 0)
				{
					// Adds scares onto the green bar.
					if(previousScare + difference > talismanInfo.level1Threshold)
					{
						return Mathf.Abs(talismanInfo.level1Threshold - previousScare);
					}
					else
					{
						return Mathf.Abs(difference);
					}
				}
				else
				{
					// Green bar does not move down.
					return difference;	
				}
		}
		
	} // End GetAdjustedDeifference
	
	
	// Get values that are adjusted to only keep the min and max threshold on the currently moving bar.
	int GetAdjustedThreshold(TalismanVO.TIER tier)
	{
		// The result is the number of scare values the bar spans and divides the bar's height in
		// SetTierBarPosition, so the thresholds are taken to rise from tier to tier.
		switch(tier)
		{
			case TalismanVO.TIER.TIER_3:
				return talismanInfo.level3Threshold - talismanInfo.level2Threshold;
			case TalismanVO.TIER.TIER_2:
				return talismanInfo.level2Threshold - talismanInfo.level1Threshold;
			case TalismanVO.TIER.TIER_1:
			default:
				return talismanInfo.level1Threshold;
		}
	} // End GetAdjustedThreshold

	
	/// <summary>
	/// A follow-on bar move clears processScareQueue, so the queue waits for that move's own
	/// completion; only the last move of a change, with remainingScare at zero, advances the queue.
	/// </summary>
	void OnTierBarMoveComplete(TalismanVO.TIER tierCompleted)
	{	
		bool processScareQueue = true;

		switch(tierCompleted)
		{
			case TalismanVO.TIER.TIER_1:
				if(currentScare > talismanInfo.level1Threshold)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					processScareQueue = false;
				}
				
				TerrometerSkullButton skull1 = tierButtons[0].GetComponent<TerrometerSkullButton>();

				// Skull buttons turn on once their threshold is reached and turn off below it
				// unless they are in CONFIRM_LOOP.
				if(currentScare >= talismanInfo.level1Threshold)
				{
					skull1.SetState(TerrometerSkullButton.STATE.START);
				}
				else if(currentScare < talismanInfo.level1Threshold && skull1.currentState != TerrometerSkullButton.STATE.CONFIRM_LOOP)
				{
					skull1.SetState(TerrometerSkullButton.STATE.TURN_OFF);
				}
				break;
				
			case TalismanVO.TIER.TIER_2:
				if(currentScare < talismanInfo.level2Threshold && tierButtons[1].GetComponent<TerrometerSkullButton>().currentState != TerrometerSkullButton.STATE.CONFIRM_LOOP)
				{
					tierButtons[1].GetComponent<TerrometerSkullButton>().SetState(TerrometerSkullButton.STATE.TURN_OFF);
				}
				
				// A bar drained back to its start is hidden again.
				if(tier2Bar.transform.localPosition.y <= _tier2BarStartPosition.y)
				{
					tier2Bar.renderer.enabled = false;
				}
				
				if(currentScare > talismanInfo.level2Threshold)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_3, remainingScare);
					processScareQueue = false;
				}
				else if(currentScare <= talismanInfo.level1Threshold)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_1, remainingScare);
					processScareQueue = false;
				}
				
				if(currentScare >= talismanInfo.level2Threshold)
				{
					tierButtons[1].GetComponent<TerrometerSkullButton>().SetState(TerrometerSkullButton.STATE.START);
				}
				
				break;
				
			case TalismanVO.TIER.TIER_3:
				if(currentScare < talismanInfo.level3Threshold && tierButtons[2].GetComponent<TerrometerSkullButton>().currentState != TerrometerSkullButton.STATE.CONFIRM_LOOP)
				{
					tierButtons[2].GetComponent<TerrometerSkullButton>().SetState(TerrometerSkullButton.STATE.TURN_OFF);
				}
				
				if(tier3Bar.transform.localPosition.y <= _tier3BarStartPosition.y)
				{
					tier3Bar.renderer.enabled = false;
				}
				
				if(currentScare <= talismanInfo.level2Threshold)
				{
					SetTierBarPosition(TalismanVO.TIER.TIER_2, remainingScare);
					processScareQueue = false;
				}
				
				if(currentScare >= talismanInfo.level3Threshold)
				{
					tierButtons[2].GetComponent<TerrometerSkullButton>().SetState(TerrometerSkullButton.STATE.START);
				}
				
				break;
				
			default:
				break;
				
		}
		
		if(remainingScare == 0 && processScareQueue)
		{

			// Drops the entry of the value that just finished, if it was queued.
			if(firstInQueue)
			{
				if(_scareQueue.Count > 0)
				{
					_scareQueue.Dequeue();
				}
				
				firstInQueue = false;
			}
			
			if(_scareQueue.Count >= 1)
			{
				int queuedScare = (int)_scareQueue.Dequeue();
				
				// A maximum value taken from the queue discards every value behind it.
				if(queuedScare >= talismanInfo.level3Threshold && _scareQueue.Count > 0)
				{
					_scareQueue.Clear();
					waitForQueuedScare = false;
				}
				
				isQueuedScare = true;
				SetQueuedScare(queuedScare);						
			}
			else
			{
				// Nothing is pending, so new values run at once again.
				_scareQueue.Clear();
				waitForQueuedScare = false;
			}
		}
	} // End OnTierBarMoveComplete
	
	// The tween callbacks named in SetTierBarPosition: each bar's finished move is reported to
	// OnTierBarMoveComplete with the bar's tier.
	void OnTier1BarUpdateComplete()
	{
		Messenger<TalismanVO.TIER>.Broadcast("TERROMETER_TIER_BAR_MOVE_COMPLETE", TalismanVO.TIER.TIER_1, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	void OnTier2BarUpdateComplete()
	{
		Messenger<TalismanVO.TIER>.Broadcast("TERROMETER_TIER_BAR_MOVE_COMPLETE", TalismanVO.TIER.TIER_2, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	void OnTier3BarUpdateComplete()
	{
		Messenger<TalismanVO.TIER>.Broadcast("TERROMETER_TIER_BAR_MOVE_COMPLETE", TalismanVO.TIER.TIER_3, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	/// <summary>
	/// Called through the ANIMATE_TALISMAN_FLASH message; plays the default animation on
	/// talismanFlash.
	/// </summary>
	void AnimateTalismanFlash()
	{
		talismanFlash.animation.Play();
	}
	
} // End Class
