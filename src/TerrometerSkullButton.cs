/*
 * Drives one tier's skull on the scare meter as a state machine. SetState filters each requested
 * STATE against the current one, then sets up sprites, label, collider and animations for it. A
 * click picks one of three flows from the scare threshold and the player's money: spend a
 * talisman, top up scare power with boo bucks, or open the store. Each flow subscribes its own
 * confirm and cancel handlers to the Messenger, and removes them once it completes or cancels.
 * Completion methods such as StartAnimationComplete and OnClickConfirmComplete move the machine
 * on, mostly to LOOP or OFF.
 */
using UnityEngine;

public class TerrometerSkullButton : MonoBehaviour 
{
	public enum STATE
	{
		OFF,
		START,
		LOOP,
		TURN_OFF,
		SHOW_CONFIRM,
		SHOW_PURCHASE,
		CONFIRM_LOOP,
		CANCEL,
		ACTIVATE_AND_TURN_OFF
	}

	/// <summary>
	/// OFF_COLOR also serves as a marker. SetState and the CANCEL case compare the skull's color
	/// with it to tell whether the skull is still gray or shows a tier color.
	/// </summary>
	private static Color OFF_COLOR = new Color(0.59765625f,0.59765625f,0.59765625f);
	private static Color TEXT_OFF_COLOR = new Color(0.8f, 0.8f, 0.8f);
	private static Color TEXT_ON_COLOR = new Color(1f,1f,1f);


	private static Color TIER_1_COLOR = new Color(1f,0.3828125f,0.14453125f);

	private static Color TIER_2_COLOR = new Color(0.97265625f,0.73046875f,0.18359375f);

	private static Color TIER_3_COLOR = new Color(0.55859375f,0.88671875f,0.41015625f);

	public TalismanVO.TIER tier;
	public bool ignoreScare;
	public tk2dTextMesh skullLabel;
	public GameObject skullWhiteOverlay;
	public tk2dBaseSprite skullSprite;
	public tk2dSprite skullSpritePurpleGlow;
	public tk2dSprite skullSpriteGreenGlow;
	public GameObject burstGroup;
	public GameObject sparkleAnimationParent;
	public GameObject confirmButton;
	public GameObject purchaseButton;
	public GameObject cancelButton;
	public TerrometerMoneyLabelBehaviour moneyLabel;
	
	/// <summary>
	/// Holds OFF, the enum's first member, until Awake calls SetState.
	/// </summary>
	private STATE _currentState;
	public STATE currentState
	{
		get{return _currentState;}
	}

	private TalismanInfo talismanInfo;
	private bool burstAnimPlaying = false;

	// Use this for initialization
	void Awake () 
	{
		moneyLabel.Hide ();
		Messenger.AddListener("TERROMETER_SKULL_BURST_COMPLETE", OnSkullBurstComplete);
		// Thresholds come from the talisman GameModel has selected at Awake, looked up by the int
		// value of its type.
		talismanInfo = SessionModel.Instance.talismanVO.GetTalismanInfoById((int )GameModel.Instance.talismanType);
		
		confirmButton.SetActive(false);
		purchaseButton.SetActive(false);
		cancelButton.SetActive(false);
		SetLabelColor(false);
		// The label shows the tier's underlying enum value plus one.
		skullLabel.text = ((int)tier + 1).ToString();
		skullLabel.Commit ();

		// This passes the guard even though _currentState already equals OFF, because repeated OFF
		// requests are allowed, so the full OFF setup runs.
		SetState(STATE.OFF);
	}

	void OnDestroy()
	{
			Messenger.RemoveListener("TERROMETER_SKULL_BURST_COMPLETE", OnSkullBurstComplete);
			Messenger.RemoveListener("CONFIRM_USE_TALISMAN", OnConfirmTalisman);
			Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelTalisman);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetState(STATE state)
	{
		// Guards in order: a repeat of the current state is dropped, except OFF; START during LOOP
		// is dropped when the skull is colored; START or LOOP is dropped while the confirm dialog
		// shows or loops; SHOW_CONFIRM is dropped during CONFIRM_LOOP; TURN_OFF from OFF is
		// dropped. For example, SetState(LOOP) during CONFIRM_LOOP returns without changing
		// anything.
		if(state != STATE.OFF && state == _currentState)
		{
			return;
		}
		else if(_currentState == STATE.LOOP && state == STATE.START && skullSprite.GetComponent<AnimatableSprite>().spriteColor != OFF_COLOR)
		{
			return;
		}
		else if((_currentState == STATE.CONFIRM_LOOP || _currentState == STATE.SHOW_CONFIRM) && (state == STATE.START || state == STATE.LOOP) )
		{
			return;
		}
		else if(_currentState == STATE.CONFIRM_LOOP && state == STATE.SHOW_CONFIRM)
		{
			return;
		}
		else if(state == STATE.TURN_OFF && _currentState == STATE.OFF)
		{
			return;
		}

		// The state is stored before the switch runs, so a nested SetState inside a case, as in
		// CANCEL, overwrites it.
		_currentState = state;
		
		switch(state)
		{
		case STATE.OFF:
			// OFF sets the idle look: this tier's boo bucks price, a gray skull with purple glow,
			// no burst, sparkles or dialog buttons, and a fully transparent white overlay.
			moneyLabel.Show();
			moneyLabel.SetText(GetBooBucksValueForTier());
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			HideConfirmCancelButtons();
			skullWhiteOverlay.GetComponent<AnimatableSprite>().spriteColor = new Color(1.0f,1.0f,1.0f,0.0f);
			collider.enabled = true;
			animation.Stop();
			burstGroup.SetActive(false);
			sparkleAnimationParent.SetActive(false);
			SetLabelColor(false);
			skullSprite.GetComponent<AnimatableSprite>().spriteColor = OFF_COLOR;
			skullSpritePurpleGlow.gameObject.SetActive(true);
			skullSpriteGreenGlow.gameObject.SetActive(false);
			skullSpritePurpleGlow.GetComponent<AnimatableSprite>().spriteScale = new Vector3(1,1,1);
			burstAnimPlaying = false;
			break;
			
		// START lights the skull with the tier's color and sound, a green glow, a spinning burst
		// and sparkles. StartAnimationComplete then moves to LOOP. A tier outside the three cases
		// keeps the old color and plays no sound.
		case STATE.START:
			moneyLabel.Hide();
			collider.enabled = true;
			SetLabelColor(true);
			skullSpritePurpleGlow.gameObject.SetActive(false);
			skullSpriteGreenGlow.gameObject.SetActive(true);
			skullSpriteGreenGlow.GetComponent<AnimatableSprite>().spriteScale = new Vector3(1,1,1);
			burstGroup.SetActive(true);
			sparkleAnimationParent.SetActive(true);
			burstGroup.animation.Play("TerrometerSkullBurstSpin");
			sparkleAnimationParent.animation.Play ();
			switch(tier)
			{
			case TalismanVO.TIER.TIER_1:
				SoundEffectManager.Instance.playSoundByName("scare_meter_increase_1");
				skullSprite.GetComponent<AnimatableSprite>().spriteColor = TIER_1_COLOR;
				break;

			case TalismanVO.TIER.TIER_2:
				SoundEffectManager.Instance.playSoundByName("scare_meter_increase_2");
				skullSprite.GetComponent<AnimatableSprite>().spriteColor = TIER_2_COLOR;
				break;

			case TalismanVO.TIER.TIER_3:
				SoundEffectManager.Instance.playSoundByName("scare_meter_increase_3");
				skullSprite.GetComponent<AnimatableSprite>().spriteColor = TIER_3_COLOR;
				break;
			}

			animation.Play("SkullButtonStart");

			break;
			
		// LOOP leaves the burst running, stops the sparkles and pulses the skull with its collider
		// on for clicks.
		case STATE.LOOP:
			collider.enabled = true;
			HideConfirmCancelButtons();
			SetLabelColor(true);
			collider.enabled = true;
			sparkleAnimationParent.animation.Stop();
			sparkleAnimationParent.SetActive(false);
			animation.Play("SkullButtonPulseLoop");
			break;
			
		// The skull's collider stays off during the dialog, so only the dialog buttons take
		// clicks. ShowConfirmAnimationComplete turns their colliders on.
		case STATE.SHOW_CONFIRM:
			collider.enabled = false;
			burstGroup.animation.Stop ();
			sparkleAnimationParent.animation.Stop ();
			burstGroup.SetActive(false);
			sparkleAnimationParent.SetActive(false);

			//shouldn't happen but just in case
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			
			// At or above the tier threshold, the confirm button is brightened and the label lit.
			// Below it, the purchase button is brightened and the label dimmed.
			if(GameModel.Instance.scarePower >= talismanInfo.GetThresholdByTier(tier))
			{
				SetLabelColor(true);
				confirmButton.GetComponent<AnimatableSprite>().spriteColor = TEXT_ON_COLOR;
			}
			else
			{
				SetLabelColor(false);
				purchaseButton.GetComponent<AnimatableSprite>().spriteColor = TEXT_ON_COLOR;
			}

			cancelButton.GetComponent<AnimatableSprite>().spriteColor = TEXT_ON_COLOR;
			animation.Play("SkullButtonClick");
			break;
		
		case STATE.CONFIRM_LOOP:
			collider.enabled = false;
			animation.Play("SkullButtonClickLoop");
			break;
		
		case STATE.ACTIVATE_AND_TURN_OFF:
			moneyLabel.Hide();
			collider.enabled = false;
			animation.Play("SkullButtonClickConfirm");
			//set label color onn confirmed
			bool isDiscounted = GameModel.Instance.scarePower < talismanInfo.GetThresholdByTier(tier);
			// When scarePower is still below the threshold at confirmation, the label dims and the
			// skull goes back to OFF_COLOR. Otherwise the label stays lit.
			if(isDiscounted)
			{
				SetLabelColor(false);
				skullSprite.GetComponent<AnimatableSprite>().spriteColor = OFF_COLOR;
			}
			else
			{
				SetLabelColor(true);
			}
			burstAnimPlaying = true;
			break;
		
		case STATE.CANCEL:
			moneyLabel.Hide();
			collider.enabled = false;
			animation.Play("SkullButtonClickCancel");
			// If scarePower has reached the threshold while the skull is still gray, the nested
			// SetState(START) replaces CANCEL as the current state. Its SkullButtonStart animation
			// then replaces the cancel animation.
			if(GameModel.Instance.scarePower >= talismanInfo.GetThresholdByTier(tier) && skullSprite.GetComponent<AnimatableSprite>().spriteColor == OFF_COLOR)
			{
				SetState(STATE.START);
			}
			burstAnimPlaying = false;
			break;
		
		// TURN_OFF plays SkullButtonEmpty. OnSkullButtonEmptyComplete then clears the overlay and
		// returns to OFF.
		case STATE.TURN_OFF:
			moneyLabel.Hide();
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			animation.Play("SkullButtonEmpty");
			burstAnimPlaying = false;
			break;
		}
	}
	
	void StartAnimationComplete()
	{
		SetState(STATE.LOOP);
	}
	
	public void OnMouseUpAsButton()
	{
		// An active cancel button means a dialog is already open on this skull, so further skull
		// clicks are ignored.
		if(!cancelButton.activeSelf)
		{
			// Talisman use applies when ignoreScare is set or the threshold is met. A top-up
			// applies when the player can afford this tier's price, and the store opens otherwise.
			// Each branch subscribes its handlers and then calls its confirm handler at once, so
			// this path shows no dialog.
			if(ignoreScare || GameModel.Instance.scarePower >= talismanInfo.GetThresholdByTier(tier))
			{
				if(!GameModel.Instance.talismanActive)
				{
					// Cancel is broadcast before subscribing, so other skulls drop their open
					// flows while this skull's own cancel handler is not yet listening.
					Messenger.Broadcast("CANCEL_USE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
					Messenger.AddListener("CONFIRM_USE_TALISMAN", OnConfirmTalisman);
					Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelTalisman);
					OnConfirmTalisman();
				}
			}
			else if(PlayerProfileModel.Instance.money >= GetBooBucksValueForTier())
			{
				moneyLabel.Show();
				moneyLabel.SetText(GetBooBucksValueForTier());
				Messenger.AddListener("CONFIRM_USE_TALISMAN", OnConfirmBooBucks);
				Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelBooBucks);
				OnConfirmBooBucks();
			}
			else
			{
				Messenger.AddListener("CONFIRM_PURCHASE_TALISMAN_TIER", OnPurchaseTier);
				Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelPurchase);
				OnPurchaseTier();
			}
		}
	}

	private void ShowConfirmCancelButtons()
	{
		// Same order as a click: other flows are cancelled first, then this skull subscribes and
		// opens the confirm dialog.
		Messenger.Broadcast("CANCEL_USE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger.AddListener("CONFIRM_USE_TALISMAN", OnConfirmTalisman);
		Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelTalisman);
		confirmButton.SetActive(true);
		cancelButton.SetActive(true);
		
		SetState(STATE.SHOW_CONFIRM);
	}
	
	private void ShowPurchaseCancelButtons()
	{
		Messenger.Broadcast("CANCEL_USE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);

		// Affordability picks the dialog: confirm plus the price label if money covers the price,
		// otherwise the purchase button that leads to the store. Cancel is shown either way.
		if(PlayerProfileModel.Instance.money >= GetBooBucksValueForTier())
		{
			moneyLabel.Show();
			moneyLabel.SetText(GetBooBucksValueForTier());
			Messenger.AddListener("CONFIRM_USE_TALISMAN", OnConfirmBooBucks);
			Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelBooBucks);
			confirmButton.GetComponent<AnimatableSprite>().spriteColor = new Color(1.0f,1.0f,1.0f,1.0f);//fix spriteColor mismatch animtaion not running on enable
			confirmButton.SetActive(true);
		}
		else
		{
			
			Messenger.AddListener("CONFIRM_PURCHASE_TALISMAN_TIER", OnPurchaseTier);
			Messenger.AddListener("CANCEL_USE_TALISMAN", OnCancelPurchase);
			purchaseButton.GetComponent<AnimatableSprite>().spriteColor = new Color(1.0f,1.0f,1.0f,1.0f);//fix spriteColor mismatch animtaion not running on enable
			purchaseButton.SetActive(true);
		}
		cancelButton.SetActive(true);
		
		SetState(STATE.SHOW_CONFIRM);
	}

	private void OnPurchaseTier()
	{
		// Opens the store on its BOOBUCKS type with the real-money flag set and an empty subtype.
		// It then unsubscribes and plays the cancel animation on the skull.
		Messenger.Broadcast("SHOW_STORE", MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.BOOBUCKS, true, string.Empty, MessengerMode.DONT_REQUIRE_LISTENER);

		Messenger.RemoveListener("CONFIRM_PURCHASE_TALISMAN_TIER", OnPurchaseTier);
		Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelPurchase);
		
		SetState(STATE.CANCEL);
	}

	private void OnConfirmBooBucks()
	{
		// Money is checked again at confirm time. If it no longer covers the price, nothing
		// happens and both handlers stay subscribed.
		if(PlayerProfileModel.Instance.money >= GetBooBucksValueForTier())
		{
			SoundEffectManager.Instance.playSoundByName("scaremeter_buy-out_cash_register");
			Messenger.RemoveListener("CONFIRM_USE_TALISMAN", OnConfirmBooBucks);
			Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelBooBucks);
			// For example, 20000 money on tier 2 leaves 5000.
			PlayerProfileModel.Instance.money -= GetBooBucksValueForTier();
			FlurryAnalyticsManager.Instance.BooBucksPurchase (talismanInfo.displayName + " " + tier.ToString());
			AddScare();
			SetState(STATE.ACTIVATE_AND_TURN_OFF);
		}
	}

	private void OnCancelPurchase()
	{
		Messenger.RemoveListener("CONFIRM_PURCHASE_TALISMAN_TIER", OnPurchaseTier);
		Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelPurchase);
		
		SetState(STATE.CANCEL);
	}

	private void OnCancelBooBucks()
	{
		Messenger.RemoveListener("CONFIRM_USE_TALISMAN", OnConfirmBooBucks);
		Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelBooBucks);
		
		SetState(STATE.CANCEL);
	}
	
	private void ShowConfirmAnimationComplete()
	{
		// Only one of the purchase and confirm buttons gets its collider, and the purchase button
		// wins when it is active.
		if(purchaseButton.activeSelf)
		{
			purchaseButton.collider.enabled = true;
		}
		else
		{
			confirmButton.collider.enabled = true;
		}
		
		cancelButton.collider.enabled = true;
		
		
		SetState(STATE.CONFIRM_LOOP);
	}
	
	private void HideConfirmCancelButtons()
	{
		confirmButton.SetActive(false);
		cancelButton.SetActive(false);
		purchaseButton.SetActive(false);
	}
	
	private void OnConfirmTalisman()
	{
		// On success the talisman leaves the inventory, the handlers are removed and the effect
		// applies. The skull then plays its confirm animation, and UPDATE_TALISMAN is sent after
		// the removal.
		if(PlayerProfileModel.Instance.removeTalismanFromInventory(PlayerProfileModel.Instance.selectedTalisman) == true)
		{
			SoundEffectManager.Instance.playSoundByName("24_1st_tier_talisman_button_click");
			Messenger.RemoveListener("CONFIRM_USE_TALISMAN", OnConfirmTalisman);
			Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelTalisman);
			ApplyEffect();
			SetState(STATE.ACTIVATE_AND_TURN_OFF);
			Messenger.Broadcast("UPDATE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
		}
		else
		{
			// When removal fails, the store opens instead, with the selected talisman's type name
			// as subtype. It opens as TALISMAN if money reaches MIN_TALISMAN_COST, otherwise as
			// BUNDLE with the real-money flag. The confirm and cancel handlers stay subscribed.
			if(PlayerProfileModel.Instance.money >= StoreBehaviour.MIN_TALISMAN_COST)
			{
				Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.TALISMAN, false, ((Talisman.TYPE)PlayerProfileModel.Instance.talismans.talismans[PlayerProfileModel.Instance.selectedTalisman].id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
			}
			else
			{
				Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.BUNDLE, true, ((Talisman.TYPE)PlayerProfileModel.Instance.talismans.talismans[PlayerProfileModel.Instance.selectedTalisman].id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
			}
		}
	}
	
	private void OnCancelTalisman()
	{
		Messenger.RemoveListener("CONFIRM_USE_TALISMAN", OnConfirmTalisman);
		Messenger.RemoveListener("CANCEL_USE_TALISMAN", OnCancelTalisman);
		
		SetState(STATE.CANCEL);
	}
	
	private void OnSkullBurstComplete()
	{
		// Only the burst is touched here; START turns it back on.
		burstGroup.animation.Stop ();
		burstGroup.SetActive(false);
		burstAnimPlaying = false;
	}
	
	private void OnClickConfirmComplete()
	{
		// purchaseButton has to be read before HideConfirmCancelButtons deactivates it; after
		// that, activeSelf would be false.
		bool isPurchase = purchaseButton.activeSelf;//The talisman is being bought at the store
		skullWhiteOverlay.GetComponent<AnimatableSprite>().spriteColor = new Color(1.0f,1.0f,1.0f,0.0f);
		HideConfirmCancelButtons();
		
		bool isDiscounted = false;
		isDiscounted = GameModel.Instance.scarePower < talismanInfo.GetThresholdByTier(tier);

		// The skull goes to OFF when scare power is below the threshold or the purchase button was
		// showing; otherwise it returns to its lit LOOP.
		if(isDiscounted || isPurchase)
		{
			SetState(STATE.OFF);
		}
		else
		{
			SetState(STATE.LOOP);
		}
	}
	
	private void OnClickCancelComplete()
	{
		HideConfirmCancelButtons();
		
		bool isDiscounted = false;
		isDiscounted = GameModel.Instance.scarePower < talismanInfo.GetThresholdByTier(tier);
		
		// A cancel returns to LOOP only while the threshold is met; a cancelled top-up or purchase
		// below it returns to OFF.
		if(isDiscounted)
		{
			SetState(STATE.OFF);
		}
		else
		{
			SetState(STATE.LOOP);
		}
	}
	
	private void OnSkullButtonEmptyComplete()
	{
		skullWhiteOverlay.GetComponent<AnimatableSprite>().spriteColor = new Color(1.0f,1.0f,1.0f,0.0f);
		SetState(STATE.OFF);
	}
	
	/// <summary>
	/// Raises scarePower to exactly the tier's level threshold. For example, level2Threshold 500
	/// and scarePower 320 give add 180, so scarePower becomes 500. A tier outside the three cases
	/// adds 0.
	/// </summary>
	private void AddScare()
	{
		int add = 0;
		switch(tier)
		{
		case TalismanVO.TIER.TIER_1:
			add = talismanInfo.level1Threshold - GameModel.Instance.scarePower;
			break;
			
		case TalismanVO.TIER.TIER_2:
			add = talismanInfo.level2Threshold - GameModel.Instance.scarePower;
			break;
			
		case TalismanVO.TIER.TIER_3:
			add = talismanInfo.level3Threshold - GameModel.Instance.scarePower;
			break;
		}
		GameModel.Instance.scarePower += add;
	}
	
	public void ApplyEffect()
	{
		GameModel.Instance.ApplyTalismanEffect(ignoreScare, tier);
	}
	
	private void SetLabelColor(bool enabled)
	{
		if(enabled)
		{
			skullLabel.GetComponent<AnimatableText>().textColor = TEXT_ON_COLOR;
			skullLabel.GetComponent<AnimatableText>().ColorText();
		}
		else
		{
			skullLabel.GetComponent<AnimatableText>().textColor = TEXT_OFF_COLOR;
			skullLabel.GetComponent<AnimatableText>().ColorText();
		}
	}
	
	/// <summary>
	/// Fixed prices per tier. Any tier other than TIER_1 and TIER_2 costs 17500 through the default
	/// case.
	/// </summary>
	private int GetBooBucksValueForTier()
	{
		switch(tier)
		{
		case TalismanVO.TIER.TIER_1:
			return 10000;
			
		case TalismanVO.TIER.TIER_2:
			return 15000;
			
		case TalismanVO.TIER.TIER_3:
		default:
			return 17500;
		}
	}
}
