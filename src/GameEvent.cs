using UnityEngine;

/// <summary>
/// Names of gameplay messages; TUTORIAL_END is the same text as MessengerEvents.TUTORIAL_END.
/// </summary>
public class GameEvent {
	public const string LEVEL_INTRO_COMPLETE = "LEVEL_INTRO_COMPLETE";
	public const string TUTORIAL_END = "TUTORIAL_END";
	public const string UNPAUSE_QUEUE_TIMEOUT = "UNPAUSE_QUEUE_TIMEOUT";
	public const string VISITOR_ADDED = "VISITOR_ADDED";
	public const string INPUT_CELL_SELECTED = "INPUT_CELL_SELECTED";
	public const string CASHOUT = "CASHOUT";
}
