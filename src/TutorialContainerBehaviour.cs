/*
 * Loads the level's tutorial prefab, named "Tutorial" plus its tutorialID, under this object when
 * the level has one and tutorials are enabled, keeping it hidden and marking the tutorial active.
 * The prefab is shown when the level intro completes; on TUTORIAL_END the queue timeout is
 * unpaused, ignoreClick is set and the prefab is hidden. Destroying the container clears
 * tutorialActive and removes both listeners.
 */
using UnityEngine;

public class TutorialContainerBehaviour : MonoBehaviour {


	GameObject tutorial;

	// Use this for initialization
	void Start () {
		Messenger.AddListener (GameEvent.LEVEL_INTRO_COMPLETE, OnLevelIntroComplete);
		Messenger.AddListener (GameEvent.TUTORIAL_END, OnTutorialEnd);

		if(PlayerProfileModel.Instance.currentLevel.tutorialID != -1 && PlayerProfileModel.Instance.tutorialEnabled == true){
			tutorial = AssetLoaderUtil.LoadGameObject("Tutorial"+PlayerProfileModel.Instance.currentLevel.tutorialID);
			tutorial.transform.parent = transform;
			// Keeps the prefab's own x and z but places it at local y 0 under the container.
			tutorial.transform.localPosition = new Vector3(tutorial.transform.localPosition.x, 0,  tutorial.transform.localPosition.z);
			tutorial.SetActive(false);

			GameModel.Instance.tutorialActive = true;
		}
	}

	void OnLevelIntroComplete(){
		if(tutorial != null){
			tutorial.SetActive(true);
		}else{
			GameModel.Instance.tutorialActive = false;
		}
	}

	void OnDestroy() {
		GameModel.Instance.tutorialActive = false;

		Messenger.RemoveListener (GameEvent.LEVEL_INTRO_COMPLETE, OnLevelIntroComplete);
		Messenger.RemoveListener (GameEvent.TUTORIAL_END, OnTutorialEnd);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTutorialEnd(){
		Messenger.Broadcast(GameEvent.UNPAUSE_QUEUE_TIMEOUT,MessengerMode.DONT_REQUIRE_LISTENER);
		GameModel.Instance.ignoreClick = true;
		DeactivateTutorial();
	}

	void DeactivateTutorial() {
		GameModel.Instance.tutorialActive = false;

		tutorial.SetActive(false);
	}
}
