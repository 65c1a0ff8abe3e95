/*
 * Event names for social features: Facebook set-up and failure, scores, achievements, connecting,
 * score sharing and its outcomes, Game Center set-up, a fail prompt, hiding Facebook, and GPGS
 * dialogs and set-up. Each value equals its constant name except HIGHSCORE.
 */
using UnityEngine;

public class SocialMediaEvent {
	public const string FACEBOOK_INITIALIZED = "FACEBOOK_INITIALIZED";
	public const string FB_INIT_FAILED = "FB_INIT_FAILED";
	public const string FB_SCORES_RETRIEVED = "FB_SCORES_RETRIEVED";
	public const string ACHIEVEMENT_RECIEVED = "ACHIEVEMENT_RECIEVED";
	public const string CONNECT_TO_FACEBOOK = "CONNECT_TO_FACEBOOK";
	/// <summary>
	/// This value differs from its constant name, so listeners must use the constant rather than
	/// the literal "HIGHSCORE".
	/// </summary>
	public const string HIGHSCORE = "HIGHSOCRE";
	public const string SHARE_SCORE = "SHARE_SCORE";
	public const string SHARE_SCORE_SUCCESS = "SHARE_SCORE_SUCCESS";
	public const string SHARE_SCORE_FAIL = "SHARE_SCORE_FAIL";
	public const string SHARE_SCORE_CANCEL = "SHARE_SCORE_CANCEL";
	public const string GAMECENTER_INIT = "GAMECENTER_INIT";
	public const string PREVENT_FAIL_PROMPT = "PREVENT_FAIL_PROMPT";
	public const string HIDE_FACEBOOK = "HIDE_FACEBOOK";
	public const string SHOW_GPGS_DIALOG = "SHOW_GPGS_DIALOG";
	public const string SHOW_GPGS_CONNECT = "SHOW_GPGS_CONNECT";
	public const string GPGS_INITIALIZED = "GPGS_INITIALIZED";
	public const string GPGS_INIT_FAILED = "GPGS_INIT_FAILED";
}
