/*
 * A tutorial screen dismissed by a click, broadcasting "NEXT_SCREEN" at most once per instance.
 * With awardTalisman set, each enable grants one temporary talisman and sets scare power to the
 * current talisman's level-1 threshold.
 */
using UnityEngine;

public class TutorialClickThroughScreenBehaviour : TutorialScreen {

	public bool awardTalisman;

	bool dismissed;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {
		if(awardTalisman) {
			PlayerProfileModel.Instance.temporaryTalismans = 1;
			GameModel.Instance.scarePower = SessionModel.Instance.talismanVO.GetTalismanInfoById((int)GameModel.Instance.talismanType).level1Threshold;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUpAsButton() {
		Dismiss();
	}

	public override void Dismiss() {
		if(!dismissed) {
			dismissed = true;
			Messenger.Broadcast("NEXT_SCREEN",MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
}
