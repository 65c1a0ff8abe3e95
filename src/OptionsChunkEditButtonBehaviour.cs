using UnityEngine;

/// <summary>
/// Only shows in development mode, hiding itself on the first frame otherwise.
/// </summary>
public class OptionsChunkEditButtonBehaviour : MonoBehaviour
{
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
	
    }


    /// <summary>
    /// Update is called every frame
    /// </summary>
    void Update()
    {
		if(!SessionModel.Instance.developmentMode){
			gameObject.SetActive(false);
		}
    }

	void ButtonClick(){
		
		// Time is reset before the scene change so the new scene is not left paused.
		Time.timeScale = 1f;
		
		Messenger.Broadcast(Messages.RELOAD_SCENE, MessengerMode.DONT_REQUIRE_LISTENER);
		
		Application.LoadLevel("ChunkCreator");
		
	}
}
