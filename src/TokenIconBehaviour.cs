/*
 * In the game scene, registers this object as the HUD token icon and plays its scale and sparkle
 * animations on each TOKEN_SCALE event. In other scenes it does nothing.
 */
using UnityEngine;

public class TokenIconBehaviour : MonoBehaviour {

	private GameObject sparkleAnimation;
	// Use this for initialization
	void Awake () {

		// The same scene check in Awake and OnDisable keeps adding and removing the listener
		// paired.
		if (Application.loadedLevelName == SceneConstants.SCENE_GAME) {
			sparkleAnimation = transform.FindChild("HUDSparkleAnimParent").gameObject;
			sparkleAnimation.SetActive(false);
			Messenger.AddListener(MessengerEvents.TOKEN_SCALE, OnScaleUpIcon);

			GameModel.Instance.uiTokenIcon = transform;
		}
	}

	void OnDisable() {
		if(Application.loadedLevelName == SceneConstants.SCENE_GAME) {
			// The listener is added only in Awake, so once the icon has been disabled it no longer
			// receives TOKEN_SCALE, even if it is enabled again.
			Messenger.RemoveListener(MessengerEvents.TOKEN_SCALE, OnScaleUpIcon);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnScaleUpIcon() {
		animation.Play();
		sparkleAnimation.SetActive(true);
		// Rewinding to zero makes each event replay the sparkle from its start.
		sparkleAnimation.animation["TokenHUDSparkle"].time = 0;
		sparkleAnimation.animation.Play();
	}
}
