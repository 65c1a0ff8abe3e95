/*
 * A Facebook popup that either asks the player to connect or reports a share or init failure,
 * driven only by Messenger events it registers in Awake. While it is open the offers UI is hidden,
 * and Connect or Close brings it back unless ads are disabled. After HIDE_FACEBOOK every later
 * display is blocked, and PREVENT_FAIL_PROMPT suppresses only the next failure message.
 */
using UnityEngine;

public class FacebookLoginPopupBehaviour : MonoBehaviour
{
	public GameObject btnConnect;
	public tk2dTextMesh txtMessage;
	public tk2dTextMesh wannaText;
	private bool isGameOver = false;
	private bool disabled = false;
	private bool hidden = false;
	private bool isLogin = true;
	void Awake()
	{
		
		Messenger.AddListener("CONNECT_TO_FACEBOOK", displayMe);
		Messenger.AddListener("SHARE_SCORE_FAIL", displayShareFail);
		Messenger.AddListener("FB_INIT_FAILED", displayShareFail);
		
		Messenger.AddListener("GAME_OVER", CheckGameOver);
		Messenger.AddListener("PREVENT_FAIL_PROMPT", doNotAllow);
		Messenger.AddListener("HIDE_FACEBOOK", hideMe);
		// Listeners are registered before the object deactivates itself, so messages can still
		// reopen it while it is inactive; they are removed only in OnDestroy.
		gameObject.SetActive(false);
	}
	void OnEnable()
	{
	    Offers.deactivateOffersUI();
	}
	
	
	void hideMe()
	{
		hidden = true;
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("CONNECT_TO_FACEBOOK", displayMe);
		Messenger.RemoveListener("SHARE_SCORE_FAIL", displayShareFail);
		Messenger.RemoveListener("FB_INIT_FAILED", displayShareFail);
		Messenger.RemoveListener("GAME_OVER", CheckGameOver);
		Messenger.RemoveListener("PREVENT_FAIL_PROMPT", doNotAllow);
		Messenger.RemoveListener("HIDE_FACEBOOK", hideMe);
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void Connect()
	{
			FacebookController.Instance.Login();
			gameObject.SetActive(false);
			if(!PlayerProfileModel.Instance.adsDisabled)
			{
			   Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.BOTTOM_RIGHT);
			}
	}
	
	void Close()
	{
		UISoundManager.PlayButtonClick();
		doNotAllow();
		FacebookController.Instance.LogOut();
		gameObject.SetActive(false);
		if(!PlayerProfileModel.Instance.adsDisabled)
		{
			Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.BOTTOM_RIGHT);
		}
	}
	
	void doNotAllow()
	{
		disabled = true;
	}
	
	void displayMe()
	{
		
		if(!hidden)
		{
			isLogin = true;
			txtMessage.text = Strings.Instance.GetString(StringKeys.FACEBOOK[1]);
			txtMessage.Commit();
			gameObject.SetActive(true);
			wannaText.gameObject.SetActive(true);
			btnConnect.SetActive(true);
			// Records in the session that the connect prompt has already been shown.
			SessionModel.Instance.facebookPromptDisabled = true;
		}
		
	}
	
	void displayShareFail()
	{
		
		if (!disabled && !hidden)
		{
			isLogin = false;
			txtMessage.text = Strings.Instance.GetString(StringKeys.FACEBOOK[8]);
			txtMessage.Commit();
			gameObject.SetActive(true);
			btnConnect.SetActive(false);
			wannaText.gameObject.SetActive(false);
		}
		// This flag is cleared on every call, whether or not the popup showed, so one
		// PREVENT_FAIL_PROMPT or Close skips exactly one failure prompt.
		disabled = false;
	}
	
	void CheckGameOver()
	{
		isGameOver = true;
	}
}
