using UnityEngine;

/// <summary>
/// The chunk editor scene's controller: it holds the scene's SceneManager while the scene is loaded,
/// so the scene's ChangeSceneButton is answered.
/// </summary>
public class ChunkCreatorBehaviour : MonoBehaviour {

	private SceneManager sceneManager;

	void Awake() {
		sceneManager = new SceneManager();
	}

	void OnDestroy() {
		sceneManager.Destroy();
	}
}
