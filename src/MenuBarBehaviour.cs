/*
 * Drives the level-start bar of the menu. When a HOTEL_CHOSEN message arrives, it records the
 * chosen level as selected, shows its number, unlocks or greys out the start button, shows earned
 * stars for unlocked levels, and tints the banner and objective icon for the level's objective. It
 * also switches between a sign-in button and a leaderboard button according to the sign-in state,
 * reacting to initialization success or failure messages while enabled. The under-age check hides
 * both buttons and keeps those messages from showing either.
 */
using UnityEngine;
using System;

public class MenuBarBehaviour : MonoBehaviour 
{
	public tk2dTextMesh 				lvlText;
	public System.Collections.Generic.List<tk2dSprite> 		stars;
	public tk2dSprite 					objectiveIcon;
	public tk2dSprite					objectiveColor;
	public tk2dStaticSpriteBatcher		banner;
	public tk2dStaticSpriteBatcher		bannerBottom;
	public tk2dButton 					startButton;
	public tk2dButton 					btnLeaderBoard;
	public tk2dButton 					btnSignIn;
	public tk2dTextMesh					startText;
	public WWW							www;
	
	
	void OnEnable()
	{
		Messenger<LevelInfo>.AddListener("HOTEL_CHOSEN", ChangeLevel);
		Messenger.AddListener("GPGS_INITIALIZED", OnGPGSInit);
		Messenger.AddListener("GPGS_INIT_FAILED", OnGPGSInitFail);

		// The under-age check comes first, so the login state is not consulted for those players;
		// otherwise the current login state picks the button, and later init messages may switch
		// it.
		if(PlayerProfileModel.isUnderAge) {
			btnLeaderBoard.gameObject.SetActive(false);
			btnSignIn.gameObject.SetActive(false);
		} else if(PlayGamesServicesManager.Instance.loggedIn) {
			ToggleGoogleSignIn(false);
		} else {
			ToggleGoogleSignIn(true);
		}
			
	}
	
	void OnDisable()
	{
		Messenger<LevelInfo>.RemoveListener("HOTEL_CHOSEN", ChangeLevel);
		Messenger.RemoveListener("GPGS_INITIALIZED", OnGPGSInit);
		Messenger.RemoveListener("GPGS_INIT_FAILED", OnGPGSInitFail);
	}

	void OnGPGSInit() {
		if(!PlayerProfileModel.isUnderAge) {
			ToggleGoogleSignIn(false);
		}
	}

	void OnGPGSInitFail() {
		if(!PlayerProfileModel.isUnderAge) {
			ToggleGoogleSignIn(true);
		}
	}
	
	public void ChangeLevel(LevelInfo level) {
		// Stars are updated only for levels SetText reports as unlocked, so a locked level keeps
		// the stars of the level shown before it. levelStats is indexed by selectedLevel - 1,
		// which SetText just set to levelID, so level 1 reads entry 0.
		if(SetText(level.levelID)) {
			SetStars(PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.selectedLevel - 1].stars);
		}

		SetBanner(level.objective);
		SetObjective(level.objective);
	}
	
	/// <summary>
	/// Besides updating text, it writes levelID into PlayerProfileModel's selectedLevel, which
	/// ChangeLevel then uses to index the stats. It returns false when the level is above
	/// highestLevel; for example, levelID 5 with highestLevel 4 gives a grey, disabled button
	/// labelled BTN_LOCKED.
	/// </summary>
	private bool SetText(int levelID) {

		// Disabled up front and re-enabled only on the unlocked path below.
		startButton.enabled = false;
		PlayerProfileModel.Instance.selectedLevel = levelID;

		lvlText.text = Strings.Instance.GetString("LEVEL").ToUpper() + " "+ PlayerProfileModel.Instance.selectedLevel;
		lvlText.Commit();

		if(levelID > PlayerProfileModel.Instance.highestLevel) {
			startButton.enabled = false;
			startButton.GetComponent<tk2dSprite>().color = Color.grey;
			startText.color = Color.grey;
			startText.text = Strings.Instance.GetString("BTN_LOCKED").ToUpper();
			startText.Commit();
			return false;
		}

		startButton.enabled = true;
		startButton.GetComponent<tk2dSprite>().color = Color.white;
		startText.color = Color.white;
		startText.text = Strings.Instance.GetString("BTN_START").ToUpper();
		startText.Commit();
		return true;
	}
	
	private void SetBanner(string objective) {
		// default objective color
		Color selectedColor = new Color(1.0f, 1.0f, 1.0f);

		// The first objective whose name equals the level's objective supplies the hex color; with
		// no match the banner stays white.
		foreach(ObjectiveVO oVO in PlayerProfileModel.Instance.objectives.objective) {
			if(objective == oVO.name) {
				selectedColor = HexConverter.HexToColor(oVO.color);
				break;
			}
		}

		foreach(tk2dBatchedSprite frame in banner.batchedSprites) {
			frame.color = selectedColor;
		}

		foreach(tk2dBatchedSprite frame in bannerBottom.batchedSprites) {
			frame.color = selectedColor;
		}
		// Both batchers are rebuilt so the color changes on their batched sprites take effect.
		banner.Build();
		bannerBottom.Build();
	}
	
	private void SetObjective(string objective) {
		objectiveIcon.SetSprite(objective);
		// The objective string must exactly match an ObjectivesManager.TYPES name or Enum.Parse
		// throws, and the same string is used as the sprite name above. A parsed type without a
		// case here leaves objectiveColor unchanged.
		ObjectivesManager.TYPES objectiveType = (ObjectivesManager.TYPES)Enum.Parse(typeof(ObjectivesManager.TYPES), objective);
		switch(objectiveType) {
		case ObjectivesManager.TYPES.NORMAL:
			objectiveColor.color = new Color(0.61f, 0.87f, 0.16f, 1.0f);
			break;
		case ObjectivesManager.TYPES.TARGET_SCORE:
			objectiveColor.color = new Color(0.99f, 0.87f, 0.26f, 1.0f);
			break;
		case ObjectivesManager.TYPES.TIMED:
			objectiveColor.color = new Color(0.97f, 0.21f, 0.16f, 1.0f);
			break;
		case ObjectivesManager.TYPES.TURN_LIMIT:
			objectiveColor.color = new Color(0.21f, 0.49f, 0.99f, 1.0f);
			break;
		case ObjectivesManager.TYPES.ONE_GHOST:
			objectiveColor.color = new Color(0.99f, 0.47f, 0.14f, 1.0f);
			break;
		}
	}
	
	private void SetStars(int starCount) {
		// Turn off all stars first
		for(int i = 0; i < 3; ++i) {
			stars[i].renderer.enabled = false;
		}
		
		// Show stars by starCount
		for(int i = 0; i < starCount; ++i) {
			stars[i].renderer.enabled = true;
		}
	}

	private void ToggleGoogleSignIn(bool isEnabled) {
		// The two buttons are mutually exclusive: true shows sign-in and hides the leaderboard,
		// and false does the reverse.
		if(isEnabled) {
			btnSignIn.gameObject.SetActive(true);
			btnLeaderBoard.gameObject.SetActive(false);
		} else {
			btnSignIn.gameObject.SetActive(false);
			btnLeaderBoard.gameObject.SetActive(true);
		}
	}
}
