using UnityEngine;

/// <summary>
/// Names of the tutorial messages.
/// </summary>
public class TutorialEvent {
	public const string TOUCH_PLACEMENT_SPOT = "TOUCH_PLACEMENT_SPOT";
	public const string NEXT_SCREEN = "NEXT_SCREEN";
}
