using UnityEngine;

/// <summary>
/// Names of the menu messages.
/// </summary>
public class MenuEvent {
	public const string CHANGE_SCREEN = "CHANGE_SCREEN";
}
