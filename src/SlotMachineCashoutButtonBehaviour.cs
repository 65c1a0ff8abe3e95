using UnityEngine;

/// <summary>
/// Cashout works only if the player had at least 3 tokens when this woke.
/// </summary>
public class SlotMachineCashoutButtonBehaviour : MonoBehaviour {

	public bool enableClick;

	// Use this for initialization
	void Awake () {
		if(GameModel.Instance.tokens >= 3)
			enableClick = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCashout() {
		if(enableClick)
			Messenger.Broadcast(GameEvent.CASHOUT,MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
