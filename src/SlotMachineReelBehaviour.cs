/*
 * One slot reel with three icon slots, each having a label for money amounts. On START_REELS it
 * spins for spinTime seconds, then snaps to its final pose and sends STOP_REEL to the controller.
 * The controller reads currentResult and currentResultAmount to compare reels, and these always
 * hold the last icon that was set.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineReelBehaviour : MonoBehaviour
{
	
	public SlotMachineReelBehaviour() {}
	
	public int id;
	
	GameObject[] reelIcons;
	GameObject[] reelLabels;
	
	public SlotMachineControllerBehaviour.RESULT_TYPE currentResult;
	public int currentResultAmount;
	
	void Awake()
	{
		reelIcons = new GameObject[3];
		reelLabels = new GameObject[3];
		
		reelIcons[0] = transform.FindChild("Talisman1").gameObject;
		reelLabels[0] = reelIcons[0].transform.FindChild("Label").gameObject;
		reelIcons[1] = transform.FindChild("Talisman2").gameObject;
		reelLabels[1] = reelIcons[1].transform.FindChild("Label").gameObject;
		reelIcons[2] = transform.FindChild("Talisman3").gameObject;
		reelLabels[2] = reelIcons[2].transform.FindChild("Label").gameObject;
	
		Messenger.AddListener("START_REELS",OnStartReels);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("START_REELS",OnStartReels);
	}
	
	void Update()
	{
	
	}
	
	void OnStartReels() {
		StartCoroutine(PlayReels());
		SoundEffectManager.Instance.playSoundByName("reelspin");
	}
	
	/// <summary>
	/// Always sets the third slot, the one the controller compares.
	/// </summary>
	public void OnSetResult(SlotMachineControllerBehaviour.RESULT_TYPE result, int amount) {
		
		SetReelIcon(2,result,amount);
	}
	
	public void ChangeReel1() {
		SetReelIcon(0,SlotMachineControllerBehaviour.RESULT_TYPE.NONE,-1);
	}
	
	public void ChangeReel2() {
		SetReelIcon(1,SlotMachineControllerBehaviour.RESULT_TYPE.NONE,-1);
	}
	
	public void ChangeReel3() {
		SetReelIcon(2,SlotMachineControllerBehaviour.RESULT_TYPE.NONE,-1);
	}
	
	public void SetReelIcon(int index, SlotMachineControllerBehaviour.RESULT_TYPE result, int amount) {
		string spriteName = string.Empty;		
		currentResultAmount = amount;
		currentResult = result;
		
		tk2dSprite icon = reelIcons[index].GetComponent<tk2dSprite>();
		// The label is hidden first and shown again only for money.
		reelLabels[index].active = false;
		
		switch(result) {
		case SlotMachineControllerBehaviour.RESULT_TYPE.MONEY:
			spriteName = "BooBucks";
			reelLabels[index].active = true;
			reelLabels[index].GetComponent<tk2dTextMesh>().text = amount.ToString();
			reelLabels[index].GetComponent<tk2dTextMesh>().Commit();
			break;
		case SlotMachineControllerBehaviour.RESULT_TYPE.TALISMAN:
			spriteName = "hh_talstorm01";
			break;
		// NONE is never stored as the result: it becomes a talisman or a random money icon with
		// even odds, and the recursive call overwrites both fields.
		case SlotMachineControllerBehaviour.RESULT_TYPE.NONE:
			int type = Random.Range(1,3);
			if(type == 1) {
				SetReelIcon( index, SlotMachineControllerBehaviour.RESULT_TYPE.TALISMAN, 0);
				return;
			} 
			
			SetRandomMoneyReward(index);
			return;
		}
		
		icon.spriteId = icon.GetSpriteIdByName(spriteName);
	}
	
	public void SetRandomMoneyReward() {
		SetRandomMoneyReward(2,-1);
	}
	
	public void SetRandomMoneyReward(int index) {
		SetRandomMoneyReward(index,-1);
	}
	
	public void SetRandomMoneyReward(int index,int valueToIgnore) {
		// Picks 1, 2 or 3 with equal odds. A value equal to valueToIgnore is swapped: 25 to 50, 50
		// to 100, 100 to 50. Ignoring 50 gives 25 one time in three and 100 otherwise.
		int type = Random.Range(1,4);
		
		int amount;
		
		switch(type) { 
			case 1:
				amount = SlotMachineControllerBehaviour.MONEY_REWARD_1;
			
				if(valueToIgnore == amount) {
					amount = SlotMachineControllerBehaviour.MONEY_REWARD_2;
				}
				break;
			case 2:
				amount = SlotMachineControllerBehaviour.MONEY_REWARD_2;
						
				if(valueToIgnore == amount) {
					amount = SlotMachineControllerBehaviour.MONEY_REWARD_3;
				}
				break;
			default:
				amount = SlotMachineControllerBehaviour.MONEY_REWARD_3;
			
				if(valueToIgnore == amount) {
					amount = SlotMachineControllerBehaviour.MONEY_REWARD_2;
				}
				break;
		}
		
		SetReelIcon(index,SlotMachineControllerBehaviour.RESULT_TYPE.MONEY, amount);
	}
	
	public float spinTime = 3f;
	IEnumerator PlayReels() {
		// Blends into the spin over 0.5 s, holds for spinTime, then cuts straight to the stop
		// pose.
		animation.CrossFade("SlotReelAnimation",.5f);
	
		yield return new WaitForSeconds(spinTime);
		SoundEffectManager.Instance.playSoundByName("reelstop");
		animation.CrossFade("SlotReelCompleteAnimation",0);
		
		Messenger.Broadcast("STOP_REEL",MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
