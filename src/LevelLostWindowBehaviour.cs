/*
 * A level-failed window. Awake pauses time, plays the fail sound, fills in the level number, the
 * loss message and the objective-coloured banner, ends the game and calls
 * BundleManager.CheckFails. Offers appear once POPUP_TWEEN_COMPLETE arrives. While
 * SUPERSONIC_AD_SHOWING reports an ad showing, the close and retry buttons are disabled and grey.
 * Time scale is set back to 1 on destroy.
 */
using UnityEngine;

public class LevelLostWindowBehaviour : MonoBehaviour 
{
	public tk2dTextMesh levelNumberTextfield, levelLoseMessage;
	public tk2dStaticSpriteBatcher banner;
	public tk2dButton closeButton, retryButton;
	public float localX, localY, localZ;
	private float timer = 0;
	
	void Awake () 
	{
		Messenger.AddListener("POPUP_TWEEN_COMPLETE", ShowBubbles);
		Messenger<bool>.AddListener("SUPERSONIC_AD_SHOWING", OnSuperSonicAds); 
		gameObject.SetActive(true);
		Time.timeScale = 0;
		SoundEffectManager.Instance.playSoundByName("09_level_fail");

		// SetText runs before GameModel.handleGameOver, so it reads the level data before any
		// game-over handling.
		SetText();
		GameModel.Instance.handleGameOver();
		BundleManager.Instance.CheckFails();
	}

	void OnEnable()
	{
	}	

	void Start () 
	{
	}
	void OnDisable()
	{
		Offers.deactivateOffersUI();
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("POPUP_TWEEN_COMPLETE", ShowBubbles);
		Messenger<bool>.RemoveListener("SUPERSONIC_AD_SHOWING", OnSuperSonicAds);
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void OnSuperSonicAds(bool isShowing)
	{
		if(isShowing)
		{
			// Disabling the button components and greying their sprites keeps the player from
			// closing or retrying while the ad is up; false restores both buttons.
			closeButton.enabled = false;
			closeButton.gameObject.GetComponent<tk2dSprite>().color = Color.gray;
			
			retryButton.enabled = false;
			retryButton.gameObject.GetComponent<tk2dSprite>().color = Color.gray;
		}
		else
		{
			closeButton.enabled = true;
			closeButton.gameObject.GetComponent<tk2dSprite>().color = Color.white;

			retryButton.enabled = true;
			retryButton.gameObject.GetComponent<tk2dSprite>().color = Color.white;
		}
	}
	
	void SetText()
	{
		levelNumberTextfield.text = Strings.Instance.GetString("LEVEL").ToUpper()+ " "+PlayerProfileModel.Instance.currentLevel.levelNumber;
		// The string key is the objective name plus _LOST, and [REPLACE] becomes the target score
		// with group separators, so 12500 gives 12,500, before the whole message is uppercased.
		string objectiveText = Strings.Instance.GetString(PlayerProfileModel.Instance.currentLevel.objective + "_LOST").Replace("[REPLACE]", PlayerProfileModel.Instance.currentLevel.targetScore.ToString("0,0")).ToUpper();
		levelLoseMessage.text = objectiveText;
		
		levelNumberTextfield.Commit();
		levelLoseMessage.Commit();

		ObjectivesManager.Instance.objectivesMet = false;
		Color color = new Color(1,1,1);
		
		//evaluate the win conditions
		foreach(ObjectiveVO obj in PlayerProfileModel.Instance.objectives.objective)
		{
			//check string value against pool
			if(PlayerProfileModel.Instance.currentLevel.objective == obj.name)
			{
				// The banner uses the matching objective's hex colour, or white when no objective
				// name matches.
				color = HexConverter.HexToColor(obj.color);
				break;
			}
		}
		foreach(tk2dBatchedSprite sprite in banner.batchedSprites)
		{
			sprite.color = color;
		}
		banner.Build();
	}
	
	public void SetLocalPosition()
	{
		transform.localPosition = new Vector3(0,0,-250);
	}

	void ShowBubbles()
	{
		// The listener removes itself at once, so only the first POPUP_TWEEN_COMPLETE can turn the
		// offers on.
		Messenger.RemoveListener("POPUP_TWEEN_COMPLETE", ShowBubbles);
		if(!PlayerProfileModel.Instance.adsDisabled)
		{
			Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.BOTTOM_RIGHT);
		}
	}
}
