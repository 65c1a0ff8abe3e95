using UnityEngine;

/// <summary>
/// Reports that the options were confirmed.
/// </summary>
public class OptionsOkButtonBehaviour : MonoBehaviour
{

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

    /// <summary>
    /// When one button(usually action button) gets clicked
    /// </summary>
    public void ButtonClick()
    {
        UISoundManager.PlayButtonClick();

        Messenger.Broadcast(OptionsEvent.OPTIONS_OK,MessengerMode.DONT_REQUIRE_LISTENER);
    }
}
