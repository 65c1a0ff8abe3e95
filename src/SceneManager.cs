using UnityEngine;

public class SceneManager {

	public SceneManager () {
		Messenger.AddListener("RELOAD_SCENE", OnReloadScene);
	}

	public void Destroy(){
		Messenger.RemoveListener("RELOAD_SCENE", OnReloadScene);
	}
	
	public void OnChangeScene(string sceneName){
		Application.LoadLevel(sceneName);
	}
	
	public void OnReloadScene(){
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, "GameReload", true, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
