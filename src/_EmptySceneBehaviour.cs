/*
 * Shows the loading screen toward Game when the current scene is MainMenu, and toward MainMenu
 * otherwise.
 */
using UnityEngine;

public class _EmptySceneBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		string nextScene = SessionModel.Instance.CurrentScene == "MainMenu" ? "Game" : "MainMenu";
		
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, nextScene, false);
		
		return;
		
	}
}
