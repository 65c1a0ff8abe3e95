/*
 * After its bounce animation, flies a token to the HUD token icon, then broadcasts TOKEN_SCALE and
 * destroys its parent. The GameModel token count rises in OnDestroy, so it counts whenever this
 * object is destroyed, including on a scene unload.
 */
using UnityEngine;

public class TokenBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	

	}


	public void BounceAnimationComplete()
	{
		// TokenIconBehaviour sets this icon transform when it wakes in the game scene.
		Vector3 destinationPosition = GameModel.Instance.uiTokenIcon.position;
		gameObject.MoveTo(destinationPosition, 1f, iTween.EaseType.easeInCubic, "MoveToUIComplete");
	}

	private void MoveToUIComplete()
	{
		// Broadcasting with DONT_REQUIRE_LISTENER lets the token finish even when no HUD icon is
		// listening.
		Messenger.Broadcast(MessengerEvents.TOKEN_SCALE, MessengerMode.DONT_REQUIRE_LISTENER);
		DestroyObject(transform.parent.gameObject);
	}

	public void UpdateTokens() {
		
	}

	public void OnDestroy()
	{
		GameModel.Instance.tokens++;
	}
}
