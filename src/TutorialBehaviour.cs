/*
 * Steps through tutorialScreens: Start subscribes to "NEXT_SCREEN", disables this collider and
 * pauses the queue timeout, and each NEXT_SCREEN hides the current screen, logs the step and shows
 * the next. After the last screen, or on SkipTutorial, the collider is re-enabled and TUTORIAL_END
 * is broadcast.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {

	public TutorialScreen[] tutorialScreens;

	int currentScreen;
	bool started;

	// Use this for initialization
	void Start () {
		started = true;

		Messenger.AddListener("NEXT_SCREEN", OnNextScreen);
		collider.enabled = false;

		Messenger.Broadcast("PAUSE_QUEUE_TIMEOUT",MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void OnDestroy() {
		// started is set only in Start, so an object destroyed before Start skips the removal.
		if(started)
		{
			Messenger.RemoveListener("NEXT_SCREEN", OnNextScreen);
		}
	}

	void OnNextScreen() {
		Debug.Log ("OnNextScreen!!!");

		tutorialScreens[currentScreen].gameObject.SetActive(false);

		// currentScreen counts from 0; with 3 screens the third NEXT_SCREEN raises it to 3, which
		// ends the tutorial.
		currentScreen++;

		FlurryAnalyticsManager.Instance.FlurryLog("tutorial_viewed_level_"+PlayerProfileModel.Instance.currentLevel.levelNumber+"_new", "screen", ""+currentScreen);

		if(currentScreen < tutorialScreens.Length) {
			tutorialScreens[currentScreen].gameObject.SetActive(true);
		}else{
			collider.enabled = true;
			Messenger.Broadcast(GameEvent.TUTORIAL_END,MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}


	void SkipTutorial() {
		tutorialScreens[currentScreen].gameObject.SetActive(false);

		collider.enabled = true;

		PlayerProfileModel.Instance.temporaryTalismans = 0;

		FlurryAnalyticsManager.Instance.FlurryLog("tutorial_skipped_level_"+PlayerProfileModel.Instance.currentLevel.levelNumber+"_new", "screen", ""+currentScreen);

		Messenger.Broadcast(GameEvent.TUTORIAL_END,MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
