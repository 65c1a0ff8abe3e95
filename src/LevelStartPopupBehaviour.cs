/*
 * A level intro popup that starts above the screen, with gameStarted false and the UI blocked. On
 * SHOW_LEVEL_INTRO it waits briefly, 0.25 s on turn-limit levels, then fills in the level banner,
 * goal text, icon, tint and points-per-floor values and slides down. It holds for 1.5 s and slides
 * back up; a quarter of the slide time later it broadcasts LEVEL_INTRO_COMPLETE, marks the game
 * started, sets time scale to 1 and unblocks the UI. Every tween ignores time scale, so all of
 * this runs while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelStartPopupBehaviour : MonoBehaviour
{
	/// <summary>
	/// The duration in seconds of each slide; the completion event fires after speed / 4.
	/// </summary>
	private float speed = 1f;
	private Vector3 _smallScale = new Vector3(.35f, .35f, 1.0f);
	private Vector3 _largeScale = new Vector3(.55f, .55f, 1.0f);
	private float hangTime = 1.5f;
	private float windowStartYOffset = 2000;
	/// <summary>
	/// Order matters: ShowLevelIntro indexes both lists by objectiveValue - 12, so a value of 12
	/// maps to the first entry and 19 to the last.
	/// </summary>
	private List<string> ghostNames = new List<string>
	{
		"GHOST_BASIC_GHOST", 
		"GHOST_INVISIBLE_MAN", 
		"GHOST_GHOST_CHEF", 
		"GHOST_GHOST_MAID", 
		"GHOST_SLIME_MONSTER", 
		"GHOST_BANSHEE", 
		"GHOST_SKELETON_BELLHOP", 
		"GHOST_GRIM_REAPER"
	};

	private List<string> monsterNames = new List<string>
	{ 
		"MONSTER_RED_IMP",
		"MONSTER_SABRE_TOOTH_FISHMAN",
		"MONSTER_MAN_EATING_PLANT",
		"MONSTER_GARGOYLE",
		"MONSTER_GIANT_FLOATING_EYE",
		"MONSTER_WEREWOLF",
		"MONSTER_PATCHWORK_MONSTER",
		"MONSTER_WITCH"
    };
	
	/// <summary>
	/// The off-screen rest position that the popup starts at and returns to.
	/// </summary>
	private Vector3 startPosition = new Vector3 (-12, 1087, -200);
	
	private Vector3 newPosition;
	
	public tk2dTextMesh objectiveHeader;
	public tk2dTextMesh objectiveInfo;
	public tk2dSprite objectiveIcon;
	public tk2dSprite objectiveColor;
	public tk2dSprite ghostSprite;
    private int scareThreshold;

	public tk2dStaticSpriteBatcher bannerFill;
	public tk2dTextMesh bannerText, pointsLabel, score1, score2;

	void Awake()
	{
		GameModel.Instance.gameStarted = false;
		transform.localPosition = startPosition;
		Messenger.AddListener("SHOW_LEVEL_INTRO", StartLevelIntro);
	}
	
	void Start()
	{
		Messenger.Broadcast("BLOCK_UI", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener("SHOW_LEVEL_INTRO", StartLevelIntro);
	}
	
	void StartLevelIntro()
	{
		Hashtable args = new Hashtable();
		args.Add("from", 0f);
        args.Add("to", 1f);
		// This value tween is only a delay: OnWaitUpdate ignores its values, and its completion
		// calls ShowLevelIntro.
		if(ObjectivesManager.Instance.currentType == ObjectivesManager.TYPES.TURN_LIMIT)
		{
			args.Add("time", .25f);
		}
		else
		{
			args.Add("time", 0);
		}
        args.Add("ignoretimescale", true);
		args.Add("onupdate", "OnWaitUpdate");
		args.Add("oncomplete", "ShowLevelIntro");
        iTween.ValueTo(gameObject, args);
	}

	void OnWaitUpdate(float updatevalue)
	{
	}
	
	void ShowLevelIntro()
	{
		SoundEffectManager.Instance.playSoundByName("07_level_start");
		ObjectiveVO objective = null;
		// At least one entry must match the enum name of the current type, because objective is
		// used below with no null check; if several match, the last one wins.
		for (int i = 0; i < PlayerProfileModel.Instance.objectives.objective.Length; i++)
		{
			if (ObjectivesManager.Instance.currentType.ToString() == PlayerProfileModel.Instance.objectives.objective[i].name)
			{
				objective = PlayerProfileModel.Instance.objectives.objective[i];
			}
		}
		foreach(tk2dBatchedSprite sprite in bannerFill.batchedSprites)
		{
			sprite.color = HexConverter.HexToColor(objective.color);
		}
		bannerFill.Build();
		bannerText.text = Strings.Instance.GetString("LEVEL").ToUpper()+" "+ PlayerProfileModel.Instance.currentLevel.levelNumber;
		bannerText.Commit();
		bool check = false;
		string text = Strings.Instance.GetString(objective.name + "_GOAL");

        //объявляем поинт пер флоор
        scareThreshold = PlayerProfileModel.Instance.currentLevel.baseFloorValue;
        // In the POINTS_PER_FLOOR string, [REPLACE] gets the level's base floor value, and both
        // score fields show that same number.
        pointsLabel.text = Strings.Instance.GetString("POINTS_PER_FLOOR").Replace("[REPLACE]", scareThreshold.ToString());
        pointsLabel.Commit();
        score1.text = scareThreshold.ToString();
        score2.text = scareThreshold.ToString();
        score1.Commit();
        score2.Commit();

        Debug.Log("scareThreshold : " + scareThreshold);

        if (ObjectivesManager.Instance.currentType == ObjectivesManager.TYPES.ONE_GHOST)
		{
			// Monster pack 2 takes names from the ghost list and any other pack from the monster
			// list. For example, objectiveValue 14 gives index 2, GHOST_GHOST_CHEF or
			// MONSTER_MAN_EATING_PLANT, whose localised name fills [REPLACE] before the goal text
			// is uppercased.
			if(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].monsterPack == 2)
			{
				text = text.Replace("[REPLACE]", Strings.Instance.GetString(ghostNames[Convert.ToInt32(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objectiveValue) - 12])).ToUpper();	
			}
			else
			{
				text = text.Replace("[REPLACE]", Strings.Instance.GetString(monsterNames[Convert.ToInt32(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objectiveValue) - 12])).ToUpper();	
		
			}

				
			check = true;
		}
		else if(ObjectivesManager.Instance.currentType == ObjectivesManager.TYPES.TIMED)
		{
			// Timed goals show objectiveValue seconds as minutes and zero-padded seconds, so 95
			// becomes 1:35.
			text = text.Replace("[REPLACE]", TimeSpan.FromSeconds(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objectiveValue).Minutes  + ":" + TimeSpan.FromSeconds(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objectiveValue).Seconds.ToString("00") );
		}
		else
		{
			// Other goal types show objectiveValue with group separators, so 25000 becomes 25,000.
			text = text.Replace("[REPLACE]", PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objectiveValue.ToString("###,###,##0") );
		}

		// [FLOORS] is replaced for every goal type with the level's total floor count.
		text = text.Replace("[FLOORS]", PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].totalFloors.ToString());
		if(check == true)
		{
            // Only one-ghost goals switch to the small scale, when the text is 35 characters or
            // longer; every other type uses the large scale.
            if (text.Length >= 35)
            {
                objectiveInfo.scale = _smallScale;
            }
            else
            {
                objectiveInfo.scale = _largeScale;
            }
        }
        else{
            objectiveInfo.scale = _largeScale;
            Debug.Log("BIG SIZE");
        }
		
		// The header key is the level's own objective string plus _DESC, read from levelInfo
		// rather than from the matched objective.
		objectiveHeader.text = Strings.Instance.GetString(PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].objective + "_DESC");

        objectiveInfo.text = text;
        
		objectiveHeader.Commit();
		objectiveInfo.Commit();

		// The icon sprite must be named exactly after the objective.
		objectiveIcon.SetSprite(objective.name);
		// Each known objective type sets a fixed tint on objectiveColor; any other type leaves the
		// tint as it was.
		switch (ObjectivesManager.Instance.currentType)
		{
			case ObjectivesManager.TYPES.NORMAL:
				objectiveColor.color = new Color(155f / 255f, 222f / 255f, 42f / 255f, 1);
				break;
			case ObjectivesManager.TYPES.TARGET_SCORE:
				objectiveColor.color = new Color(253f / 255f, 222f / 255f, 67f / 255f, 1);
				break;
			case ObjectivesManager.TYPES.TIMED:
				objectiveColor.color = new Color(248f / 255f, 55f / 255f, 42f / 255f, 1);
				break;
			case ObjectivesManager.TYPES.TURN_LIMIT:
				objectiveColor.color = new Color(55f / 255f, 126f / 255f, 253f / 255f, 1);
				break;
			case ObjectivesManager.TYPES.ONE_GHOST:
				objectiveColor.color = new Color(253f / 255f, 120f / 255f, 36f / 255f, 1);
				break;
			default:
		
				 break;
				
				
				}
				
				 // The popup slides down to this on-screen local position over speed seconds,
				 // ignoring time scale, and then calls OnTweenInComplete.
				 newPosition = new Vector3 (-12, 52, -200);
				
				 Hashtable args = iTween.Hash("position", newPosition, "time", speed, "oncomplete", "OnTweenInComplete","islocal",true, "ignoretimescale", true);
				iTween.MoveTo(gameObject, args);
	}
		
		// Update is called once per frame
		void Update () 
		{
		}
		
		void OnTweenInComplete()
		{
			// This value tween only holds the popup on screen for hangTime seconds before TweenOut
			// runs.
			Hashtable args = new Hashtable();
			args.Add("from", 0f);
			args.Add("to", 1f);
			args.Add("time", hangTime);
			args.Add("ignoretimescale", true);
			args.Add("onupdate", "LockBottom");
			args.Add("oncomplete", "TweenOut");
			iTween.ValueTo(gameObject, args);
		}
		
		void TweenOut()
		{
			// The slide up and the shorter value tween start together, so DispatchCompleteEvent
			// fires at a quarter of the slide time, 0.25 s with speed 1, while the popup is still
			// moving.
			Hashtable args = iTween.Hash("position", startPosition, "time", speed, "oncomplete", "OnTweenOutComplete","islocal",true, "ignoretimescale", true);
			iTween.MoveTo(gameObject, args);
			Hashtable args2 = new Hashtable();
			args2.Add("from", 0f);
			args2.Add("to", 1f);
			args2.Add("time", speed / 4);
			args2.Add("ignoretimescale", true);
			args2.Add("onupdate", "LockBottom");
			args2.Add("oncomplete", "DispatchCompleteEvent");
			iTween.ValueTo(gameObject, args2);
		}
		
		void DispatchCompleteEvent()
		{
			Messenger.Broadcast("LEVEL_INTRO_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
			GameModel.Instance.gameStarted = true;
			Time.timeScale = 1;
			Messenger.Broadcast("UNBLOCK_UI", MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		void OnTweenOutComplete()
		{
		}
	}
