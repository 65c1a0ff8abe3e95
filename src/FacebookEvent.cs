using UnityEngine;

/// <summary>
/// Names of the Facebook messages, the same texts as in SocialMediaEvent.
/// </summary>
public class FacebookEvent {
	public const string SHARE_SCORE = "SHARE_SCORE";
	public const string SHARE_SCORE_SUCCESS = "SHARE_SCORE_SUCCESS";
	public const string SHARE_SCORE_FAIL = "SHARE_SCORE_FAIL";
	public const string SHARE_SCORE_CANCEL = "SHARE_SCORE_CANCEL";
	public const string FB_INIT_FAILED = "FB_INIT_FAILED";
}
