/*
 * Shows the game-services dialogs in response to messages: a leaderboard-or-achievements choice, a
 * connect prompt, and a failure notice. Listeners are added in Awake and removed in OnDestroy, so
 * they also fire while the object is disabled. attemptedSignIn is set to true only by Connect, so
 * the failure notice appears only for an init failure that follows a sign-in started here.
 */
using UnityEngine;

public class PlayServicesDialogBehaviour : MonoBehaviour
{
	public GameObject leaderAchievementsDialog, playServicesDialog, playServicesFailed;
	public tk2dTextMesh	txtFailure;

	private bool attemptedSignIn;

	void Awake()
	{
		Messenger.AddListener("SHOW_GPGS_DIALOG", displayLeaderAchievChoice);
		Messenger.AddListener("SHOW_GPGS_CONNECT", displayGPGSConnect);
		Messenger.AddListener("GPGS_INIT_FAILED", displayGPGSFailed);
		Messenger.AddListener("GPGS_INITIALIZED", signInSucceeded);

		// Both dialogs start hidden; the failure panel's initial state is left to the scene.
		leaderAchievementsDialog.SetActive(false);
		playServicesDialog.SetActive(false);
	}
	
	// Use this for initialization
	void Start ()
	{	
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("SHOW_GPGS_CONNECT", displayGPGSConnect);
		Messenger.RemoveListener("SHOW_GPGS_DIALOG", displayLeaderAchievChoice);
		Messenger.RemoveListener("GPGS_INIT_FAILED", displayGPGSFailed);
		Messenger.RemoveListener("GPGS_INITIALIZED", signInSucceeded);
	}

	void OnEnable()
	{		
	}
	
	void OnDisable()
	{		
	}
	
	void displayLeaderAchievChoice()
	{
		attemptedSignIn = false;
		leaderAchievementsDialog.SetActive(true);
	}

	void displayGPGSConnect()
	{
		playServicesDialog.SetActive(true);
	}
	
	void OpenLeaderBoard()
	{
		// The flag passed to Show is the only difference between this and OpenAchievements.
		PlayGamesServicesManager.Instance.Show(true);
		leaderAchievementsDialog.SetActive(false);
	}
	
	void OpenAchievements()
	{
		PlayGamesServicesManager.Instance.Show(false);
		leaderAchievementsDialog.SetActive(false);
	}

	void displayGPGSFailed()
	{
		// The flag is cleared after showing, so another failure message without a new Connect
		// shows nothing.
		if(attemptedSignIn) {
			// The [REPLACE] placeholder in the localized text is filled with the service name.
			string formattedDialog = Strings.Instance.GetString("PURCHASE_CONNECT_FAILED").Replace("[REPLACE]", "PLAY GAME SERVICES");
			txtFailure.text = formattedDialog;
			txtFailure.Commit();
			playServicesFailed.SetActive(true);
			attemptedSignIn = false;
		}
	}

	void signInSucceeded()
	{
		attemptedSignIn = false;
	}

	void Connect()
	{
		// Set before Authenticate so that a failure message raised during that call still finds it
		// true.
		attemptedSignIn = true;
		PlayGamesServicesManager.Instance.Authenticate();
		playServicesDialog.SetActive(false);
	}
	
	void Close()
	{		
	}
	
	void Update()
	{
	}
}
