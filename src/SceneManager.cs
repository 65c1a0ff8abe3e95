/*
 * Turns messenger events into scene loads; the listeners registered in the constructor stay active
 * until Destroy removes them.
 */
using UnityEngine;

public class SceneManager {

	public SceneManager () {
		Messenger.AddListener("RELOAD_SCENE", OnReloadScene);
		Messenger<string>.AddListener("CHANGE_SCENE", OnChangeScene);
	}

	public void Destroy(){
		Messenger.RemoveListener("RELOAD_SCENE", OnReloadScene);
		Messenger<string>.RemoveListener("CHANGE_SCENE", OnChangeScene);
	}
	
	public void OnChangeScene(string sceneName){
		Application.LoadLevel(sceneName);
	}
	
	/// <summary>
	/// Only broadcasts SHOW_LOADING with these arguments; nothing here loads a scene.
	/// </summary>
	public void OnReloadScene(){
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, "GameReload", true, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
