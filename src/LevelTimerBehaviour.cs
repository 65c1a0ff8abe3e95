/*
 * Counts down the level's time limit on a text label once level data has been read, and broadcasts
 * TIME_OUT at zero. If the level has a tutorial and tutorials are enabled, it shows the full time
 * but starts counting only at TUTORIAL_END. Each CLEAR_FLOOR event adds timeToAdd seconds. At 30
 * seconds or less the label and icon play a warning animation. OnDestroy removes only the
 * listeners that flags show were actually added.
 */
using UnityEngine;

public class LevelTimerBehaviour : MonoBehaviour {

	const string LABEL_PREFIX = "TIME :";
	tk2dTextMesh label;
	public tk2dSprite icon;

	System.TimeSpan timeSpan;
	/// <summary>
	/// Seconds added for each CLEAR_FLOOR event.
	/// </summary>
	int timeToAdd = 3;

	int currentTime = 60;
	bool timerStarted = false;
	bool addedTutorialEndListner = false;

	void Awake() {
		Messenger.AddListener(MessengerEvents.READER_COMPLETE, OnDataReaderComplete);
	}

	void OnDataReaderComplete() {
		// The label is fetched here rather than in Awake, so StartTimer and Countdown depend on
		// READER_COMPLETE having fired first.
		label = GetComponent<tk2dTextMesh>();
		label.text = string.Empty;
		label.Commit();

		// A tutorialID of -1 marks a level without a tutorial, and the timer then starts at once.
		if (PlayerProfileModel.Instance.currentLevel.tutorialID == -1 || PlayerProfileModel.Instance.tutorialEnabled == false) {
			StartTimer(PlayerProfileModel.Instance.currentLevel.timeLimit);
		}
		else {
			Messenger.AddListener(MessengerEvents.TUTORIAL_END, OnTutorialEnd);
			addedTutorialEndListner = true;
			timeSpan = System.TimeSpan.FromSeconds((double) PlayerProfileModel.Instance.currentLevel.timeLimit);
			// Shows minutes, a colon and two-digit seconds, so 90 seconds reads 1:30.
			// TimeSpan.Minutes runs from 0 to 59, so hours are not shown.
			label.text = timeSpan.Minutes.ToString() + ":" + timeSpan.Seconds.ToString("00");
			label.Commit();
		}
	}
	
	void OnDestroy() {
		Messenger.RemoveListener(MessengerEvents.READER_COMPLETE, OnDataReaderComplete);

		if(addedTutorialEndListner) {
			Messenger.RemoveListener(MessengerEvents.TUTORIAL_END, OnTutorialEnd);
		}

		if (timerStarted == true) {
			Messenger.RemoveListener(MessengerEvents.CLEAR_FLOOR, AddSecondsToTimeout);
		}
	}
	
	void OnTutorialEnd() {
		StartTimer(PlayerProfileModel.Instance.currentLevel.timeLimit);

	}
	
	void StartTimer(int startTime) {
		timerStarted = true;
		Messenger.AddListener(MessengerEvents.CLEAR_FLOOR, AddSecondsToTimeout);

		// Countdown is called by name: first after one second, then every second.
		InvokeRepeating("Countdown", 1, 1);

		currentTime = startTime;
		timeSpan = System.TimeSpan.FromSeconds((double) currentTime);
		label.text = timeSpan.Minutes.ToString() + ":" + timeSpan.Seconds.ToString("00");
		label.Commit();
	}
	
	void Countdown() {
		// The decrement comes first, so from 60 the first tick shows 59. At zero the repeat is
		// cancelled and TIME_OUT is broadcast once.
		if( --currentTime <= 0 ) { 
			CancelInvoke("Countdown");
			Messenger.Broadcast(MessengerEvents.TIME_OUT);
		}

		// This check runs on every tick at or below 30 seconds, not only on the tick that crosses
		// it.
		if (currentTime <= 30) {
			icon.animation.Play();
			animation.Play();
		}

		timeSpan = System.TimeSpan.FromSeconds((double) currentTime);
		label.text = timeSpan.Minutes.ToString() + ":" + timeSpan.Seconds.ToString("00");
		label.Commit();
	}

	void AddSecondsToTimeout() {

		// Stops both warning animations and resets the icon colour and the text scale and colour
		// that they animate. With 20 seconds left, a clear gives 23; the next tick reaches 22 and
		// the warning plays again.
		if (currentTime <= 30) {
			icon.animation.Stop();
			animation.Stop();

			icon.gameObject.GetComponent<AnimatableSprite>().spriteColor = Color.white;
			icon.gameObject.GetComponent<AnimatableSprite>().ColorSprite();

			GetComponent<AnimatableText>().textScale = new Vector3(.75f, .75f, 1);
			GetComponent<AnimatableText>().ScaleText();

			GetComponent<AnimatableText>().textColor = Color.white;
			GetComponent<AnimatableText>().ColorText();
		}
		currentTime += timeToAdd;
	
		timeSpan = System.TimeSpan.FromSeconds((double) currentTime);
		label.text = timeSpan.Minutes.ToString() + ":" + timeSpan.Seconds.ToString("00");
		label.Commit();
	}
}
