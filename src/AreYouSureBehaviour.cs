using UnityEngine;

/// <summary>
/// Shows or hides this dialog object.
/// </summary>
public class AreYouSureBehaviour : MonoBehaviour
{
	public GameObject areYouSure;

    /// <summary>
    /// When one button(usually action button) gets clicked
    /// </summary>
    public void ButtonClick()
    {
		gameObject.SetActive(true);
    }

    /// <summary>
    /// Close "exit dialog", entire screen will appear again
    /// </summary>
    public void Close()
    {
		gameObject.SetActive(false);
    }
}
