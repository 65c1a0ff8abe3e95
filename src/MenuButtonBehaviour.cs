using UnityEngine;

/// <summary>
/// Broadcasts the configured eventName when the button is released.
/// </summary>
public class MenuButtonBehaviour : MonoBehaviour
{
	public string eventName;

	tk2dButton button;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
		button = gameObject.GetComponent<tk2dButton>();
	}

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is call the first time.
    /// </summary>
    void Start()
    {
	
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
	
    }

	private void handleButtonUp()
	{
		Messenger.Broadcast(eventName,MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
