using UnityEngine;

/// <summary>
/// Asks for a switch to the chosen scene by name.
/// </summary>
public class ChangeSceneButton : MonoBehaviour {

	public SceneConstants.Scene targetScene = SceneConstants.Scene.Game;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp() {
		Messenger<string>.Broadcast("CHANGE_SCENE", SceneConstants.GetScene(targetScene), MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
