/*
 * Runs one slot machine spin. START_REELS draws an outcome and sets each reel's result icon. Each
 * STOP_REEL counts a reel down, and when all three have stopped the prize is paid. After that it
 * sends SLOT_MACHINE_READY, or shows the level end screen 2 s later if no tokens remain. CASHOUT
 * trades tokens for money in batches of three.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineControllerBehaviour : MonoBehaviour
{
	public enum RESULT_TYPE
	{
		NONE,
		TALISMAN,
		MONEY
	}
	
	/// <summary>
	/// Static, so every controller instance shares the last drawn outcome.
	/// </summary>
	public static RESULT_TYPE currentResult;
	
	public static int MONEY_REWARD_1 = 25;
	public static int MONEY_REWARD_2 = 50;
	public static int MONEY_REWARD_3 = 100;
	public SlotMachineReelBehaviour[] reels;
	
	float resultNoneFrequency = .55f;
	float resultMoneyFrequency = .35f;
	float resultTalismanFrequency = .1f;
	
	int cashOutTokens = 3;
	int cashOutMoney = 15000;
	
	/// <summary>
	/// Kept from one spin to the next and only replaced when money is drawn.
	/// </summary>
	int resultAmount = -1;

	float resultMoneyReward1Frequency = .57f;
	float resultMoneyReward2Frequency = .3f;
	float resultMoneyReward3Frequency = .13f;
	
	int activeReels;
	
	/// <summary>
	/// Once a talisman has been won, this controller never draws one again; its share of draws then
	/// goes to money.
	/// </summary>
	bool wonTalisman;
	
	GameObject cashoutButton;
	
	public float localX;
	public float localY;
	public float localZ;
	
	void Awake() {
		cashoutButton = transform.Find ("HandleWindow/btnCashout").gameObject;
		Messenger.AddListener("START_REELS",OnStartReels);
		Messenger.AddListener("STOP_REEL",OnStopReel);	
		Messenger.AddListener("CASHOUT",OnCashout);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("START_REELS",OnStartReels);
		Messenger.RemoveListener("STOP_REEL",OnStopReel);	
		Messenger.RemoveListener("CASHOUT",OnCashout);
	}
	
	void Update()
	{
	
	}
	
	public void SetLocalPosition() {
		transform.localPosition = new Vector3(localX, localY, localZ);
	}
	
	void OnStartReels()
	{
		ChooseResult();
		activeReels = 3;
	}
	
	void ChooseResult() {
		float result = Random.Range(0.0f,1.0f);
		// One draw is checked against both bounds in turn. At or below 0.1 gives a talisman; 0.1
		// to 0.35 gives money, or 0 to 0.35 once the talisman is won; above that gives nothing.
		if(result <= resultTalismanFrequency && !wonTalisman) {
			wonTalisman = true;
			currentResult = RESULT_TYPE.TALISMAN;
		} else if(result <= resultMoneyFrequency) {
			result = Random.Range(0.0f,1.0f);
			// Second draw: at or below 0.13 gives 100, 0.13 to 0.3 gives 50, and anything above
			// gives 25.
			if(result <= resultMoneyReward3Frequency) {
				resultAmount = MONEY_REWARD_3;
			} else if(result <= resultMoneyReward2Frequency) {
				resultAmount = MONEY_REWARD_2;
			} else {
				resultAmount = MONEY_REWARD_1;
			}
			currentResult = RESULT_TYPE.MONEY;
		} else {
			currentResult = RESULT_TYPE.NONE;
		}
		
		for(int i=0; i<reels.Length; i++) {
			if(currentResult != RESULT_TYPE.NONE) {
				reels[i].OnSetResult(currentResult, resultAmount);
			} else {
				// For a losing spin, the last reel is forced to differ from the first two when
				// those two match. Both talismans make it a money icon; matching money makes it a
				// talisman or a different money value, with even odds.
				if(i >= reels.Length-1 && DoReelsMatch(reels[0],reels[1])) {				
					if(reels[0].currentResult == RESULT_TYPE.TALISMAN && GetMatchingReelValue(reels[0],reels[1]) != -1) {
						reels[i].SetRandomMoneyReward();
					} else {
						// Random.Range with int bounds excludes the top, so this is 1 or 2.
						int noneMatchTypeToUse = Random.Range(1,3);
						int matchValue = GetMatchingReelValue(reels[0],reels[1]);
						if(matchValue != -1 && noneMatchTypeToUse != 1) {
							reels[i].SetRandomMoneyReward(2,matchValue);
						} else {
							reels[i].SetReelIcon(2,RESULT_TYPE.TALISMAN,0);
						}
					}
				} else {
					reels[i].OnSetResult(RESULT_TYPE.NONE, -1);
				}
			}
		}
	}
	
	bool DoReelsMatch(SlotMachineReelBehaviour reel1,SlotMachineReelBehaviour reel2) {
		if(reel1.currentResult != reel2.currentResult) return false;
		if(reel1.currentResultAmount != reel2.currentResultAmount) return false;
		
		return true;
	}
	
	int GetMatchingReelValue(SlotMachineReelBehaviour reel1,SlotMachineReelBehaviour reel2) {
		if(reel1.currentResult == reel2.currentResult && reel1.currentResultAmount == reel2.currentResultAmount) {
			return reel1.currentResultAmount;
		}
		
		return -1;
	}
	
	void OnStopReel() {
		activeReels--;
		// The second argument is 0, 1 and 2 for the first, second and third stop.
		SoundEffectManager.Instance.playSoundByName("reelstopnote",2 - activeReels);		
		if(activeReels == 0) {
			SoundEffectManager.Instance.stopSoundByName("reelspin");
			AwardResult();	
			if(GameModel.Instance.tokens == 0) {
				StartCoroutine(ShowEndScreen());
				return;
			}
			Messenger.Broadcast("SLOT_MACHINE_READY",MessengerMode.DONT_REQUIRE_LISTENER);	
		}
	}
	
	IEnumerator ShowEndScreen() {
		yield return new WaitForSeconds(2.0f);
		Messenger.Broadcast("SHOW_LEVEL_END_SCREEN",MessengerMode.DONT_REQUIRE_LISTENER);
		yield return null;
	}
	
	void AwardResult() {
		
		switch(currentResult) {
		case RESULT_TYPE.MONEY:
			SoundEffectManager.Instance.playSoundByName("slotwin2");
			SoundEffectManager.Instance.playSoundByName("slotwin");
			PlayerProfileModel.Instance.money += resultAmount;
			break;
		case RESULT_TYPE.TALISMAN:
			SoundEffectManager.Instance.playSoundByName("slotwin2");
			PlayerProfileModel.Instance.AddTalismanToInventory(0,1);
			break;
		}
	}
	
	void OnCashout() {
		while(GameModel.Instance.tokens >= cashOutTokens) {
			// Seven tokens become one token and 30000 money.
			GameModel.Instance.tokens-= cashOutTokens;
			PlayerProfileModel.Instance.money += cashOutMoney;
		}
		
		if(GameModel.Instance.tokens == 0) {
			StartCoroutine(ShowEndScreen());
		} else {
			cashoutButton.GetComponent<SlotMachineCashoutButtonBehaviour>();
		}
	}
	
}
