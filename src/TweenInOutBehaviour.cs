/*
 * Slides a popup from StartPosition to its local origin on enable and back out on close, with
 * iTween ignoring time scale so it runs while the game is paused. An optional black overlay fades
 * to 0.75 alpha and back. Awake picks the close message from the first true flag among isOptions,
 * isTalismanSelect and isStore. If the load screen shows on enable, the slide-in waits for
 * SHOW_LOADING with show false. tweenDone finishes both directions, and after a close it
 * deactivates the object and overlay.
 */
using UnityEngine;
using System.Collections;
// ----------------------------------                         
// Purpose: allow objects to tween in and out of a view port using the iTween system
// ----------------------------------                      

public class TweenInOutBehaviour : MonoBehaviour 
{
	private bool _tweenComplete = false;
	private bool close = false;
	private bool backBtnEnabled = false;
	private bool _hasTalisman = true;

	private BackBtnCloseBehaviour backBtnClose;

	public tk2dSprite overlay;
	public float TweenTimeOut;
	public float TweenTimeIn;
	public Vector3 StartPosition;
	public iTween.EaseType TweenEaseType;
	public bool isOptions = false;
	public bool isTalismanSelect = false;
	public bool isStore = false;    

// -----------------------------------
// Unity LifeCycle functions
// ----------------------------------- 

	void Awake () 
	{
		if(isOptions) {
			// These listeners are added in Awake and removed in OnDestroy, so they persist across
			// enable and disable.
			Messenger.AddListener("OPTIONS_OK", Close);
		}
		else if(isTalismanSelect) {
			Messenger.AddListener("TALISMAN_SELECT_CLOSE", Close);
		}
		else if(isStore) {
			Messenger.AddListener("STORE_CLOSE", Close);
		}
		Messenger<bool>.AddListener("ENABLE_BACK_BUTTON", OnBackButtonEnabled);
	}

	////<summary>
	////Start called before first frame update
	////</summary>
	void Start () 
	{
	}

	////<summary>
	////Update is called once per frame
	////</summary>
	void Update () 
	{
	}

	////<summary>
	////Raises the enable event.
	////</summary>
	void OnEnable () 
	{
		backBtnClose = gameObject.GetComponent<BackBtnCloseBehaviour>();

		// The current depth is kept, so only x and y come from StartPosition, and StartPosition.z
		// follows any depth change.
		StartPosition.z = gameObject.transform.localPosition.z;

		gameObject.transform.localPosition = StartPosition;
		
		if(overlay != null)
		{
			overlay.gameObject.SetActive(true);
			overlay.color = new Color(0,0,0,0);
		}
		
		// An object named PlayServicesFailed shown over the load screen gets no slide-in and stays
		// at StartPosition.
		if(!LoadScreenBehaviour.isLoadScreenVisible) 
		{
			TweenMove(false);
		}
		else if(this.gameObject.name != "PlayServicesFailed")
		{
			Messenger<bool, string, bool>.AddListener( "SHOW_LOADING", ShowLoading);
		}
	}

	void ShowLoading(bool show, string scene, bool isFade)
	{
		// Only the hide message matters. The listener removes itself first, so a later hide does
		// not start another slide-in.
		if(!show)
		{
			Messenger<bool, string, bool>.RemoveListener("SHOW_LOADING", ShowLoading);
			TweenMove(false);
		}
	}

	void OnDisable () 
	{
		// Removing leftover iTween components stops a half-finished tween from resuming on the
		// next enable, which waits for the load screen again if it still shows.
		Destroy(GetComponent<iTween>());
		Messenger<bool, string, bool>.RemoveListener("SHOW_LOADING", ShowLoading);

		if(overlay != null)
		{
		  Destroy(overlay.GetComponent<iTween>());
		}
	}
	
	void OnDestroy()
	{
		if(isOptions) {
			Messenger.RemoveListener("OPTIONS_OK", Close);
		}
		else if(isTalismanSelect) {
			Messenger.RemoveListener("TALISMAN_SELECT_CLOSE", Close);
		}
		else if(isStore) {
			Messenger.RemoveListener("STORE_CLOSE", Close);
		}
		Messenger<bool>.RemoveListener("ENABLE_BACK_BUTTON", OnBackButtonEnabled);
	}

	void OnBackButtonEnabled(bool isEnabled)
	{
		backBtnEnabled = isEnabled;
	}


// -----------------------------------
// private functions
// ----------------------------------- 
	void tweenDone()
	{
		if(backBtnClose != null)
		{
			backBtnClose.isTweening = false;
		}
		
		Messenger.Broadcast("POPUP_TWEEN_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
		_tweenComplete = true;
		// Only Close sets close, so a finished slide-in leaves the object active. After a store
		// slide-out, the parent must have a StoreBehaviour.
		if(close)
		{
			gameObject.SetActive(false);

			if(overlay != null)
			{
				overlay.gameObject.SetActive(false);
			}

			if(isStore)
			{
				this.gameObject.transform.parent.GetComponent<StoreBehaviour>().CloseStore();
			}
		}
		close = false;
	}

	void tweenUpdate(Color newColor)
	{
		if(overlay != null)
		{
		overlay.color = newColor;
		}
	}

	void Close()
	{
		// Any close of the Play Services dialog broadcasts a failed sign-in, which
		// OptionsMenuBehaviour shows as the connect label.
		if(gameObject.name == "PlayServicesDialog")
		{
			Messenger.Broadcast("GPGS_INIT_FAILED", MessengerMode.DONT_REQUIRE_LISTENER);
		}

		close = true;
		TweenMove(true);
	}

	void TweenMove(bool isOut)
	{
		_tweenComplete = false;
		// Both directions build the same tweens with swapped endpoints. In goes to the origin over
		// TweenTimeIn with the fade taking half that time, so TweenTimeIn 0.5 fades in 0.25 s. Out
		// returns to StartPosition over TweenTimeOut.
		Color fadeColor =  new Color(0, 0, 0, 0.75f);
		Color overlayColor = new Color (0,0,0,0);
		Vector3 movePos = new Vector3(0,0,gameObject.transform.localPosition.z);
		float time = TweenTimeIn;

		// onupdatetarget points at this object, so tweenUpdate here receives the colours while the
		// tween runs on the overlay.
		Hashtable fadeArgs = (iTween.Hash("from", overlayColor, "to", fadeColor, "onupdate", "tweenUpdate", "onupdatetarget", this.gameObject, "time", TweenTimeIn/2,"ignoretimescale",true));
		if(backBtnClose != null)
		{
			backBtnClose.isTweening = true;
		}
		
		if(isOut){
			fadeArgs["from"] = fadeColor;
			fadeArgs["to"] = overlayColor;
			time = TweenTimeOut;
			fadeArgs["time"] = TweenTimeOut/2;
			movePos = StartPosition;
		}
		if(overlay != null)
		{
			iTween.ValueTo(overlay.gameObject, fadeArgs);
		}
		
		// islocal moves localPosition, matching the local StartPosition, and oncomplete calls
		// tweenDone.
		Hashtable args = iTween.Hash(
				"position", movePos,
				"time", time,
				"easetype",TweenEaseType,
				"oncomplete", "tweenDone",
				"islocal",true, 
				"ignoretimescale",true);
		
		iTween.MoveTo(this.gameObject,args);
	}


}
