/*
 * Shows a row of Facebook friend slots for the selected level, driven by broadcast messages and a
 * small display state machine. Listeners registered in Awake set the connection and score flags.
 * Init starts a load only once Facebook is initialized and scores have arrived; otherwise it may
 * show the no-connection view. A load fills the slots from FacebookController, switches to LOADING
 * and runs the UpdateUsers coroutine, which waits for each slot's ImgLoaded flag, then reveals the
 * slots one by one while sliding their parent left. SetState alone decides which panels are
 * visible, and OnDisable hides all slots and resets the flags so the next enable loads again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

//--------------------------------------------
//
// 		FBUsersContainerBehaviour
//
//--------------------------------------------

public class FBUsersContainerBehaviour : MonoBehaviour
{

	
	/// <summary>
	/// EMPTY is the field's default value and the one OnDisable falls back to from LOADING.
	/// </summary>
	private enum STATE
	{
		EMPTY,
		LOADING,
		LOADED,
		NO_CONNECTION,
		NO_FRIENDS,
		HIDE
	}
	
	/// <summary>
	/// Slots are filled in array order by UpdateUsers, and friends past the array length are not
	/// shown. OnDisable touches every entry, so no entry may be null.
	/// </summary>
	public FacebookUserBehaviour[] usersGO;
	
	/// <summary>
	/// Set when scores arrive and cleared when Facebook init fails; Init loads nothing while it is
	/// false.
	/// </summary>
	private bool usersLoaded;
	
	/// <summary>
	/// Phase flag of UpdateUsers: false while it waits for images, true while it reveals slots.
	/// </summary>
	private bool enableUsers ;
	private bool noConnection;
	/// <summary>
	/// Set by scoresRetrieved after it calls Init, and cleared when UpdateUsers ends with LOADED or
	/// a timeout, or on disable. While it is true, Init starts no new load.
	/// </summary>
	private bool alreadyActive;
	
	/// <summary>
	/// The friend list copied in Init. Null or empty makes UpdateUsers show NO_FRIENDS.
	/// </summary>
	private FacebookUserInfo[] users;
	private STATE currentState;
	
	
	
	public tk2dTextMesh StatusText;
	public GameObject usersParent;
	public GameObject loginContainer;
	public tk2dButton btnConnect;
	public tk2dTextMesh txtNoUsers;
	/// <summary>
	/// Counts the loads Init has started since the last disable; nothing in this class reads it.
	/// </summary>
	public int numOfLoads;
	
	/// <summary>
	/// These listeners stay until OnDestroy, so the flags keep updating while the object is
	/// disabled. fbInitFailed and scoresRetrieved only touch the display when the object is active
	/// in the hierarchy.
	/// </summary>
	private void Awake () 
	{
		Messenger.AddListener("FACEBOOK_INITIALIZED", fbInitSuccess);
		Messenger.AddListener("FB_INIT_FAILED", fbInitFailed);
		Messenger.AddListener("FB_SCORES_RETRIEVED", scoresRetrieved);
		Messenger.AddListener("HIDE_FACEBOOK", hideFacebook);
	}
	
	private void Start () 
	{
	}
	
	private void hideFacebook()
	{
		SetState(STATE.HIDE);
	}
	
	/// <summary>
	/// OnDisable resets LOADING but not HIDE, so a hidden view stays hidden across re-enables.
	/// </summary>
	private void OnEnable()
	{
		if(currentState != STATE.LOADING && currentState != STATE.HIDE)
		{
			Init();
		}
	}
	
	
	private void OnDestroy()
	{
		Messenger.RemoveListener("FACEBOOK_INITIALIZED", fbInitSuccess);
		Messenger.RemoveListener("FB_INIT_FAILED", fbInitFailed);
		Messenger.RemoveListener("FB_SCORES_RETRIEVED", scoresRetrieved);
		Messenger.RemoveListener("HIDE_FACEBOOK", hideFacebook);
	}
	
	/// <summary>
	/// Clearing ImgLoaded makes the next load wait for fresh image callbacks instead of counting
	/// images from the previous showing.
	/// </summary>
	private void OnDisable () 
	{
		foreach (var x in usersGO) {
			x.gameObject.SetActive(false);
			x.ImgLoaded = false;
		}
		alreadyActive = false;
		numOfLoads = 0;
		// The disable stops a running load, so the next enable starts it again.
		if(currentState == STATE.LOADING) currentState = STATE.EMPTY;
	}
	
	private void Update () 
	{
	}
	
	/// <summary>
	/// Also clears usersLoaded, so no load starts until scores are retrieved again, even after a
	/// later successful init.
	/// </summary>
	private void fbInitFailed()
	{
		noConnection = true;
		usersLoaded = false;
		
		if(gameObject.activeInHierarchy)
		{
			SetState(STATE.NO_CONNECTION);
		}
	}
	
	/// <summary>
	/// Only clears the flag; a load still waits for FB_SCORES_RETRIEVED.
	/// </summary>
	private void fbInitSuccess()
	{
		noConnection = false;
	}
	
	
	/// <summary>
	/// If the object is inactive or hidden, only usersLoaded changes and the next OnEnable does the
	/// load. If a load is already running, Init is skipped and the coroutine keeps the friend list
	/// it started with.
	/// </summary>
	private void scoresRetrieved()
	{
		usersLoaded = true;
		if(gameObject.activeInHierarchy && currentState != STATE.HIDE)
		{
			if(currentState != STATE.LOADING)
					{
						Init();
					}
			
			alreadyActive = true;
		}
	}
	
	/// <summary>
	/// Shows the same status string as LOADING and hides every panel, but leaves currentState
	/// unchanged, so OnEnable and scoresRetrieved still act on the previous state.
	/// </summary>
	private void Connect()
	{
		setStatusText(Strings.Instance.GetString(StringKeys.FACEBOOK[5]).ToUpper());
		loginContainer.SetActive(false);
		btnConnect.gameObject.SetActive(false);
		usersParent.SetActive(false);
		
		Messenger.Broadcast("CONNECT_TO_FACEBOOK", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	/// <summary>
	/// Loads only when both isFBInit and usersLoaded hold. Otherwise it shows NO_CONNECTION only
	/// after a failed init and leaves the display alone. For example, if enabled before init,
	/// nothing happens, and scoresRetrieved calls Init again later.
	/// </summary>
	private void Init()
	{
		if (FacebookController.Instance.isFBInit && usersLoaded)
		{
			if(!alreadyActive)
			{
				numOfLoads++;
				// Parks the slot parent at x = 300 so the reveal phase can step it left.
				setNewPosition(true);
				
				// Cleared first, so a null friend list leaves users null and the coroutine shows
				// NO_FRIENDS rather than reusing older friends.
				users = null;
				
				SetState(STATE.LOADING);
				
				var friends = FacebookController.Instance.GetFriendsForLevel(PlayerProfileModel.Instance.selectedLevel);
				
				if (friends != null)
				{
					users = friends.ToArray();
				}
				
				// The coroutine body runs at once up to its first yield, so the slots are filled
				// from users before this method returns.
				StartCoroutine("UpdateUsers");
			}
		}
		else if (noConnection)
		{
			SetState(STATE.NO_CONNECTION);
		}
	}
	
	

	/// <summary>
	/// Each case sets the status text and toggles three panels. LOADED shows only the slot parent,
	/// NO_CONNECTION only the connect button and NO_FRIENDS only the login container, while LOADING
	/// and HIDE show none. EMPTY has no case, so the display is left as it was.
	/// </summary>
	private void SetState(STATE newState)
	{
		
		currentState = newState;
		
		switch (newState)
		{
			case STATE.LOADED:
			setStatusText(Strings.Instance.GetString(StringKeys.FACEBOOK[6]).ToUpper());
			loginContainer.SetActive(false);
			btnConnect.gameObject.SetActive(false);
			usersParent.SetActive(true);
			break;
			
			case STATE.LOADING:
			setStatusText(Strings.Instance.GetString(StringKeys.FACEBOOK[5]).ToUpper());
			loginContainer.SetActive(false);
			btnConnect.gameObject.SetActive(false);
			usersParent.SetActive(false);
			
			break;
			
			case STATE.NO_CONNECTION:
			setStatusText(Strings.Instance.GetString(StringKeys.FACEBOOK[4]).ToUpper());
			loginContainer.SetActive(false);
			btnConnect.gameObject.SetActive(true);
			usersParent.SetActive(false);
			
			break;
			
			case STATE.NO_FRIENDS:
			setStatusText(Strings.Instance.GetString(StringKeys.FACEBOOK[3]).ToUpper());
			loginContainer.SetActive(true);
			btnConnect.gameObject.SetActive(false);
			usersParent.SetActive(false);
			
			
			break;
			
			case STATE.HIDE:
			setStatusText(string.Empty);
			loginContainer.SetActive(false);
			btnConnect.gameObject.SetActive(false);
			usersParent.SetActive(false);
			
			
			break;
			
			
		}
	}
	
	private void setStatusText(string message)
	{
		StatusText.text = message;
		StatusText.Commit();
	}
	
	
	/// <summary>
	/// With reset, the parent jumps to x = 300; otherwise it moves 100 left, and a step that would
	/// go below 0 is dropped. Example: 300 → 200 → 100 → 0, then the next step would give -100, so
	/// x stays 0.
	/// </summary>
	private void setNewPosition(bool reset = false)
	{
		
		if(!reset)
		{
			var oldPosX = usersParent.transform.localPosition.x;
			var amt = 100;
			oldPosX -= amt;
			
			if(oldPosX >= 0)
			{
				usersParent.transform.localPosition = new Vector3(oldPosX,usersParent.transform.localPosition.y, usersParent.transform.localPosition.z);
			}
		}
		else
		{
			usersParent.transform.localPosition = new Vector3(300, usersParent.transform.localPosition.y, usersParent.transform.localPosition.z);
		}
		
	}
	
	/// <summary>
	/// Handles one slot per loop pass, with a 0.01 s wait between passes: phase one counts slots
	/// whose images are ready, and phase two activates them.
	/// </summary>
	private IEnumerator UpdateUsers()
	{
		
		var allUserImagesLoaded = false;
		enableUsers = false;
		// Adds the current frame's Time.deltaTime once per pass; the wait phase gives up once the
		// sum reaches 20.
		var timer = 0.0f;
		
		var usrs = new List<FacebookUserBehaviour>();
		
		
		// Nothing to show: NO_FRIENDS is set and the loop below never runs.
		if (users == null || users.Length == 0)
		{
			Debug.Log("NO USERS TO LOAD CANCELING UPDATE");
			SetState(STATE.NO_FRIENDS);
			allUserImagesLoaded = true;
		}
		else
		{
			usrs.Clear();
			int i = 0;
			while (i < users.Length)
			{
				// Once the slots run out, the remaining friends are skipped.
				if (i < usersGO.Length)
				{
					Debug.Log("adding user ------------" + users[i].name);
					//New Users
					usersGO[i].facebookUserInfo = users[i];
					// Assigning facebookUserInfo sets the slot's label and requests its picture;
					// the picture callback later sets ImgLoaded.
					usrs.Add(usersGO[i]);
					
					usersGO[i].gameObject.SetActive(false);
				}
				else
				{
					break;
				}
				i++;
			}
		}
		
		//load the users
		var idx = 0;
		// Counts slots with ImgLoaded during the current pass in phase one, then counts reveals in
		// phase two.
		var loadedUsers = 0;
		// Count minus one: with 4 slots, loading ends once all 4 pass their ready check in one pass
		// over the slots, and reveal shows loadedUsers 0 to 3, i.e. all 4.
		var usersToLoad = usrs.Count-1;
		while (!allUserImagesLoaded)
		{
			if (idx >= usrs.Count)
			{
				idx = 0;
			}
			
			
			timer += Time.deltaTime;
			Debug.Log("LOADING USERS");
			if(!enableUsers)
			{
				//Load the fbUser images
				if(idx == 0) loadedUsers = 0;
				// A slot counts only when its user info is set and its image callback has set
				// ImgLoaded; the count restarts whenever idx returns to 0.
				if(usrs[idx].facebookUserInfo != null && usrs[idx].ImgLoaded)
				{
					loadedUsers++;
				}
				
				// The timeout is checked first, so if both conditions hold the slots are abandoned
				// and NO_FRIENDS is shown.
				if(loadedUsers > usersToLoad || timer >= 20)
				{
					if(timer >= 20)
					{
						allUserImagesLoaded = true;
						alreadyActive = false;
						SetState(STATE.NO_FRIENDS);
					}
					else if(loadedUsers > usersToLoad)
					{
						// Switches to the reveal phase. idx is set to 0 here, but idx++ below
						// still runs, so reveals start at slot 1 and show slot 0 last. Example
						// with 3 slots: slots 1, 2 and 0 are activated in that order.
						SetState(STATE.LOADED);
						enableUsers = true;
						alreadyActive = false;
						loadedUsers = 0;
						idx = 0;
					}
				}
			}
			else
			{
				// Every reveal after the first shifts the parent left by 100. Example with 3
				// slots: the parent goes 300, then 200, then 100.
				if(loadedUsers <= usersToLoad)
				{
					usrs[idx].gameObject.SetActive(true);
					
					
					if(loadedUsers >= 1)
						setNewPosition();
					
					loadedUsers++;
				}
				else
				{
					// Reached on the pass after the last reveal, which ends the coroutine.
					allUserImagesLoaded = true;
				}
			}
			
			idx++;
			
			yield return new WaitForSeconds(0.01f);
		}
		
		
		
	}
	
}
