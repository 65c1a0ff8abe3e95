/*
 * A share-score confirmation panel. It hides itself on Awake, rebuilds its upper-cased message
 * from the level score and level number each time it is shown, then broadcasts the share or the
 * cancel and closes.
 */
using UnityEngine;

public class ShareScoreConfirmBehaviour : MonoBehaviour
{
	public tk2dTextMesh txtMessage;
	bool firstRun = true;
	
	void Awake()
	{
		gameObject.SetActive(false);
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	}
	
	void OnEnable() 
	{
		// Needs a current level to be set, because its levelNumber is read with no null check.
		string message = FacebookController.Instance.constructShareMessage(GameModel.Instance.levelScore, PlayerProfileModel.Instance.currentLevel.levelNumber);
		txtMessage.text = message.ToUpper();
		txtMessage.Commit();
	}
	
	void OnOkay() 
	{
		// Listeners receive the score and the level number; the panel closes either way.
		Messenger<int, int>.Broadcast("SHARE_SCORE",GameModel.Instance.levelScore, PlayerProfileModel.Instance.currentLevel.levelNumber, MessengerMode.DONT_REQUIRE_LISTENER);
		gameObject.SetActive(false);
	}
	
	void OnCancel() 
	{
		Messenger.Broadcast("SHARE_SCORE_CANCEL",MessengerMode.DONT_REQUIRE_LISTENER);
		gameObject.SetActive(false);
	}
}
