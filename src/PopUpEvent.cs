using UnityEngine;

/// <summary>
/// Names of the popup window messages.
/// </summary>
public class PopUpEvent {
	public const string ADD_NEW_WINDOW_TO_QUEUE = "ADD_NEW_WINDOW_TO_QUEUE";
}
