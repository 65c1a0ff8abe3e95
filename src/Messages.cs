using UnityEngine;

/// <summary>
/// Names of general game messages, spelled as the literals senders and listeners use.
/// </summary>
public class Messages {
	public const string HANDLE_RESET = "HANDLE_RESET";
	public const string RELOAD_SCENE = "RELOAD_SCENE";
	/// <summary>
	/// Spelled as SocialMediaEvent.HIGHSCORE's value, which the score sender listens for.
	/// </summary>
	public const string HIGHSOCRE = "HIGHSOCRE";
}
