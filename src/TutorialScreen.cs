using UnityEngine;

/// <summary>
/// One screen of a level's tutorial, stepped through by TutorialBehaviour. Dismissing a screen
/// moves the tutorial on to its next screen.
/// </summary>
public class TutorialScreen : MonoBehaviour {

	public virtual void Dismiss() {
		Messenger.Broadcast(TutorialEvent.NEXT_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
