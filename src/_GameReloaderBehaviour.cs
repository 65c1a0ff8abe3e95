using UnityEngine;

public class _GameReloaderBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the Game scene when this scene starts.
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, "Game", false);
	}
}
