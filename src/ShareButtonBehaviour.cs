/*
 * Drives a score-share button: each enable resets it to enabled and white, shows the share label,
 * requests the high score and subscribes to share outcome messages, hiding the button for
 * under-age players. A click shows an animated loading label and broadcasts SHARE_SCORE with the
 * level score and level number. Success disables and greys the button and shows the success text;
 * failure, cancel or a failed init only bring back the share label.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShareButtonBehaviour : MonoBehaviour
{
	private tk2dButton button;
	private tk2dSprite sprite;
	public tk2dTextMesh loadText;
	public tk2dTextMesh successText;
	public GameObject ShareText;
	public GameObject shareConfirm;
	
	private bool shareSuccess = false;
	
	void Awake ()
	{
	}
	
	void Start ()
	{
		
	}

	/// <summary>
	/// Listeners added here are removed in OnDisable, so each enable cycle holds one subscription
	/// per message.
	/// </summary>
	void OnEnable()
	{
		button = GetComponent<tk2dButton>();
		sprite = GetComponent<tk2dSprite>();
		button.enabled = true;
		sprite.color = Color.white;
		shareSuccess = false;
		successText.gameObject.SetActive(false);
		ToggleText(false);

		Messenger.Broadcast(Messages.HIGHSOCRE, MessengerMode.DONT_REQUIRE_LISTENER);
		
		Messenger.AddListener(FacebookEvent.SHARE_SCORE_SUCCESS, OnShareSuccess);
		Messenger.AddListener(FacebookEvent.SHARE_SCORE_FAIL, OnShareFail);
		Messenger.AddListener(FacebookEvent.FB_INIT_FAILED, OnShareFail);
		Messenger.AddListener(FacebookEvent.SHARE_SCORE_CANCEL, OnShareFail);
		
		if(PlayerProfileModel.isUnderAge){
			button.gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener(FacebookEvent.SHARE_SCORE_SUCCESS, OnShareSuccess);
		Messenger.RemoveListener(FacebookEvent.SHARE_SCORE_FAIL, OnShareFail);
		Messenger.RemoveListener(FacebookEvent.FB_INIT_FAILED, OnShareFail);
		Messenger.RemoveListener(FacebookEvent.SHARE_SCORE_CANCEL, OnShareFail);
	}
	
	void OnDestroy()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnClick()
	{
		ToggleText(true);
		Messenger<int,int>.Broadcast(FacebookEvent.SHARE_SCORE, GameModel.Instance.levelScore,PlayerProfileModel.Instance.currentLevel.levelNumber, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void OnShareSuccess()
	{
		shareSuccess = true;
		ToggleText(false);
		button.enabled = false;
		sprite.color = Color.grey;
	}
	
	void OnShareFail()
	{
		shareSuccess = false;
		ToggleText(false);
	}
	
	/// <summary>
	/// With false, the loading label is hidden and either the success text, after a success, or the
	/// share label is shown.
	/// </summary>
	void ToggleText(bool isLoading)
	{
		if (isLoading)
		{
			AnimateDots();
			loadText.gameObject.SetActive(true);
			ShareText.SetActive(false);
		}
		else
		{
			loadText.gameObject.SetActive(false);
			if(shareSuccess)
			{
				successText.gameObject.SetActive(true);
			}
			else
			{
				ShareText.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Tweens from 0 to 3 over 3 seconds ignoring time scale, calls animDotsUpdate each step and
	/// names itself as the completion callback, so it repeats.
	/// </summary>
	void AnimateDots(){
		Hashtable arg = iTween.Hash("from", 0, "to", 3f, "onupdate","animDotsUpdate",
		                            "onupdatetarget",gameObject , "time",3f, "oncomplete",
		                            "AnimateDots", "oncompletetarget", gameObject, "ignoretimescale", true, "name", "dotsanim");
		
		iTween.ValueTo(gameObject, arg);
	}
	
	/// <summary>
	/// Rounds the tweened value and caps the loading text at that many characters, e.g. 1.6 shows
	/// two characters.
	/// </summary>
	void animDotsUpdate(float num){
		loadText.maxChars = (int)Math.Round(num);
		loadText.Commit();
	}
}
