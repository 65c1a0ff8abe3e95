using UnityEngine;

/// <summary>
/// Names of gameplay messages; TUTORIAL_END is the same text as GameEvent.TUTORIAL_END.
/// </summary>
public class MessengerEvents {
	public const string READER_COMPLETE = "READER_COMPLETE";
	public const string TUTORIAL_END = "TUTORIAL_END";
	public const string CLEAR_FLOOR = "CLEAR_FLOOR";
	public const string TIME_OUT = "TIME_OUT";
	public const string TOKEN_SCALE = "TOKEN_SCALE";
	public const string CAMERA_MOVING = "CAMERA_MOVING";
	public const string EFFECT_STOMP = "EFFECT_STOMP";
}
