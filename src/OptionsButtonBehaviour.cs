using UnityEngine;

/// <summary>
/// Opens the options menu object.
/// </summary>
public class OptionsButtonBehaviour : MonoBehaviour
{
	public GameObject optionsMenuGameObject;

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

    public void ShowOptionsMenu()
    {
        optionsMenuGameObject.SetActive(true);
    }
}
