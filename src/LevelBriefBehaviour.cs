/*
 * Fills and drives the level brief popup for the level chosen in the player profile. Initialize
 * shows the level number, objective text, score and stars, colours the objective icon and banner,
 * and settles which talisman is selected, copying its type into the session and game models.
 * InitText sets _hasTalisman from the level's scare meter flag, and the talisman methods read it,
 * so InitText must run first. While enabled, the popup answers messenger events for talisman
 * selection, inventory changes, store opening and closing, popup tween completion and back button
 * locking. Most open and close actions are ignored while backBtnEnabled is false. When its
 * tween-in completes, the brief slides left so the selected-talisman display can sit beside it,
 * and it slides back to centre before the talisman selector or the no-talisman popup opens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelBriefBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Each value is an index into the text list, so the meshes in that list must be in this order.
	/// </summary>
	private enum TEXT
	{
		LEVEL_NUMBER,
		OBJECTIVE_DESC,
		OBJECTIVE_INFO,
		SCORE_LABEL,
		SCORE,
        QTY_LABEL,
	}
	
	public GameObject blackOverlay;
	public List<tk2dTextMesh> text;
	public tk2dStaticSpriteBatcher banner;
	public tk2dSprite objectiveIcon;
	public tk2dSprite objectiveColor;

	public Animation talismanAnimation;
	public tk2dSprite talismanIcon;

	public AnimatableSprite talismanBackDrop;
	public AnimatableSprite talismanHighlight;
	public AnimatableSprite talismanShade;

	public GameObject talismanGlow;
	public GameObject talismanChange;
    public GameObject noTalismanScreen;

	public tk2dButton closeButton;
    public tk2dButton tSelectClose;
	
	public List<tk2dSprite> stars;
	
	public GameObject levelDescrition;
    public GameObject talismanSelect;
    public GameObject talSelectedDisplay;
	
	/// <summary>
	/// Kept between Initialize calls; InitTalismans replaces it only when it is null or its id no
	/// longer matches the profile's saved choice.
	/// </summary>
	public TalismanInfo selectedTalisman;
	
	/// <summary>
	/// Zero-based index into levelInfo and levelStats; a selectedLevel of 5 gives 4.
	/// </summary>
	private int level;

    //can't have a talisman if this level has no scare meter!
    private bool _hasTalisman = true;
    /// <summary>
    /// True after the first tween completion of an opening; it stops onTweenInComplete from showing
    /// the display and scheduling nudgeOut twice. OnDisable, CloseTalisman and OnStoreHidden clear
    /// it so the next completion slides the brief again.
    /// </summary>
    private bool _levelBriefOpened = false;

    /// <summary>
    /// Used for objective info text of 35 or more characters; shorter text gets _largeScale.
    /// </summary>
    private Vector3 _smallScale = new Vector3(0.35f,0.35f,1);
    private Vector3 _largeScale = new Vector3(0.55f, 0.55f, 1);

    /// <summary>
    /// Gates the talisman, no-talisman and close actions. The ENABLE_BACK_BUTTON message sets it,
    /// Play sends false, and Update forces it back to true on levels without talismans.
    /// </summary>
    private bool backBtnEnabled;

    /// <summary>
    /// For ONE_GHOST levels with monsterPack 2, objectiveValue minus 12 indexes this list, so 12
    /// gives GHOST_BASIC_GHOST and 19 gives GHOST_GRIM_REAPER.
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
        "GHOST_GRIM_REAPER",
    };

    /// <summary>
    /// Used the same way as ghostNames for ONE_GHOST levels in any other monster pack.
    /// </summary>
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
	/// The order of the three calls matters. InitTalismans reads the _hasTalisman value that
	/// InitText sets, and SetOwnerQty needs the selectedTalisman that InitTalismans picks.
	/// </summary>
	public void Initialize()
	{
		level = PlayerProfileModel.Instance.selectedLevel - 1;

        levelDescrition.SetActive(false);
		talismanSelect.SetActive (false);
        talSelectedDisplay.SetActive(false);
		blackOverlay.active = false;

		InitText();
		InitTalismans();
		SetOwnerQty();
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// The close button stays off until onTweenInComplete turns it back on when the popup's
		// opening tween ends.
		closeButton.enabled = false;
        backBtnEnabled = true;
        
		// Every listener added here is removed in OnDisable, so a disabled popup gets no events.
		Messenger<TalismanIconBehaviour>.AddListener("SELECT", ChangeTalisman);
        Messenger.AddListener("UPDATE_TALISMAN", SetOwnerQty);
        Messenger.AddListener("SHOW_TALISMAN_PURCHASE", OnShowTalismanPurchase);
        Messenger.AddListener("POPUP_TWEEN_COMPLETE", onTweenInComplete);
	    Messenger.AddListener("STORE_CLOSED", OnStoreHidden);

        // Subscribed whatever _hasTalisman holds (Initialize sets it after enable);
        // onBackBtnEnabled ignores the message on levels without talismans.
        Messenger<bool>.AddListener("ENABLE_BACK_BUTTON", onBackBtnEnabled);
	}
	
	private void OnDisable()
	{
		Messenger<TalismanIconBehaviour>.RemoveListener("SELECT", ChangeTalisman);
        Messenger.RemoveListener("UPDATE_TALISMAN", SetOwnerQty);
        Messenger.RemoveListener("SHOW_TALISMAN_PURCHASE", OnShowTalismanPurchase);
        Messenger.RemoveListener("POPUP_TWEEN_COMPLETE", onTweenInComplete);
        Messenger.RemoveListener("STORE_CLOSED", OnStoreHidden);
	    
        Messenger<bool>.RemoveListener("ENABLE_BACK_BUTTON", onBackBtnEnabled);

	    // Lets the next opening's tween completion show the talisman display and slide the brief
	    // again.
	    _levelBriefOpened = false;
	}
	
	private void InitText()
	{
		// With level 4 (selectedLevel 5), this shows the LEVEL string in upper case followed by "
		// 5".
		text[(int)TEXT.LEVEL_NUMBER].text = Strings.Instance.GetString("LEVEL").ToUpper() + " " + (level + 1);
		
		string objective = Strings.Instance.GetString(PlayerProfileModel.Instance.levels.levelInfo[level].objective);
		string objectiveDesc = Strings.Instance.GetString(PlayerProfileModel.Instance.levels.levelInfo[level].objective + "_GOAL");

        // Values of 1000 or more are treated as scores and shown with grouping, so 25000 becomes
        // "25,000". Smaller values are treated as seconds and shown as m:ss, so 90 becomes "1:30".
        if (PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue >= 1000)
        {
            objectiveDesc = objectiveDesc.Replace("[REPLACE]", PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue.ToString("###,###,##0"));
        }
        else
        {
            objectiveDesc = objectiveDesc.Replace("[REPLACE]", TimeSpan.FromSeconds(PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue).Minutes.ToString() + ":" + TimeSpan.FromSeconds(PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue).Seconds.ToString("00"));
        }

        // The _DESC text always gets the value in score format, even for timed goals, so 90
        // appears as "90" here.
        string objectiveGoal = Strings.Instance.GetString(PlayerProfileModel.Instance.levels.levelInfo[level].objective + "_DESC").Replace("[REPLACE]", PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue.ToString("###,###,##0"));
        objectiveDesc = objectiveDesc.Replace("[FLOORS]", PlayerProfileModel.Instance.levels.levelInfo[level].totalFloors.ToString());

        text[(int)TEXT.OBJECTIVE_INFO].text = objectiveDesc.ToUpper();
        text[(int)TEXT.OBJECTIVE_DESC].text = objectiveGoal.ToUpper();
		
        // A score of 0 shows as "0" because the last digit of the format is a 0 placeholder.
        string playerScore = PlayerProfileModel.Instance.levelStats[level].score.ToString("###,###,##0");
        text[(int)TEXT.SCORE].text = playerScore;

		// ONE_GHOST rebuilds the info text from the raw _GOAL string. objectiveValue must lie in
		// 12..19, or the name list index is out of range. For example, 14 in pack 2 picks
		// GHOST_GHOST_CHEF.
		if( PlayerProfileModel.Instance.levels.levelInfo[level].objective == "ONE_GHOST")
		{
			objectiveDesc = Strings.Instance.GetString(PlayerProfileModel.Instance.levels.levelInfo[level].objective + "_GOAL").Replace("[FLOORS]", PlayerProfileModel.Instance.levels.levelInfo[level].totalFloors.ToString());

            if (PlayerProfileModel.Instance.levels.levelInfo[level].monsterPack == 2)
                objectiveDesc = objectiveDesc.Replace("[REPLACE]", Strings.Instance.GetString(ghostNames[Convert.ToInt32(PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue) - 12])).ToUpper();
            else
                objectiveDesc = objectiveDesc.Replace("[REPLACE]", Strings.Instance.GetString(monsterNames[Convert.ToInt32(PlayerProfileModel.Instance.levels.levelInfo[level].objectiveValue) - 12])).ToUpper();

			
			// Replaces the OBJECTIVE_INFO text set above. This value is already upper case, and
			// the scale check below measures it.
			text[(int)TEXT.OBJECTIVE_INFO].text = objectiveDesc;
		}
		
		//Check for talismans
	    if (PlayerProfileModel.Instance.levels.levelInfo[level].enableScareMeter)
	        _hasTalisman = true;
	    else
	        _hasTalisman = false;

        //Check for length of string for scale
	    if (objectiveDesc.Length >= 35)
            text[(int) TEXT.OBJECTIVE_INFO].scale = _smallScale;
	    else
            text[(int) TEXT.OBJECTIVE_INFO].scale = _largeScale;

		// Commit applies the new text and scale to each mesh, so it must come after every
		// assignment above.
		for (int i = 0; i < text.Count; i++)
			text[i].Commit();
	    
	    // All three stars are hidden first, then the first N are shown, where N is the level's
	    // saved star count. The stars list needs at least three entries.
	    for (int x = 0; x < 3; x++ )
	        stars[x].renderer.enabled = false;
	    
       
        for (int x = 0; x < PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.selectedLevel -1].stars; x++)
            stars[x].renderer.enabled = true;
	    
		
		SetObjective (PlayerProfileModel.Instance.levels.levelInfo[level].objective);
	}
	
	/// <summary>
	/// The objective string is used as the icon sprite name and parsed as an
	/// ObjectivesManager.TYPES name, so an objective that is not a member name throws here. Types
	/// outside the switch keep the icon's current colour.
	/// </summary>
	private void SetObjective(string objective)
	{
		objectiveIcon.SetSprite(objective);

	    var enum_Value = (ObjectivesManager.TYPES)Enum.Parse(typeof(ObjectivesManager.TYPES), objective);

		switch(enum_Value)
		{
			case ObjectivesManager.TYPES.NORMAL:
				objectiveColor.color = new Color(0.61f, 0.87f, 0.16f, 1f);
			break;
			case ObjectivesManager.TYPES.TARGET_SCORE:
				objectiveColor.color = new Color(0.99f, 0.87f, 0.26f, 1f);
			break;
			case ObjectivesManager.TYPES.TIMED:
				objectiveColor.color = new Color(0.97f, 0.21f, 0.16f, 1f);
			break;
			case ObjectivesManager.TYPES.TURN_LIMIT:
				objectiveColor.color = new Color(0.21f, 0.49f, 0.99f, 1f);
			break;
			case ObjectivesManager.TYPES.ONE_GHOST:
				objectiveColor.color = new Color(0.99f, 0.47f, 0.14f, 1f);
			break;
		}

		// White stays as the banner colour when no ObjectiveVO has this objective's name.
		Color bannerColor = new Color(1, 1, 1);

		foreach(ObjectiveVO vo in PlayerProfileModel.Instance.objectives.objective)
		{
			if(objective == vo.name)
			{
				bannerColor = HexConverter.HexToColor(vo.color);
				break;
			}
		}

		foreach(tk2dBatchedSprite sprite in banner.batchedSprites)
		{
			sprite.color = bannerColor;
		}
		// Build rebuilds the batched banner so the new sprite colours appear.
		banner.Build();
	}

    /// <summary>
    /// onBackBtnEnabled ignores messages on levels without talismans, so each frame this turns both
    /// close buttons and the flag back on after anything else has switched them off.
    /// </summary>
    void Update()
    {
        // Hack to make sure the back button is enabled
        if (!_hasTalisman)
            if (!closeButton.enabled || !backBtnEnabled)
            {
                backBtnEnabled = true;

                closeButton.enabled = true;
                tSelectClose.enabled = true;
            }
    }

	/// <summary>
	/// Both TalismanSelectBehaviour components are initialised before the selection is settled,
	/// because the TURN_LIMIT branch writes into the selected display's first icon.
	/// </summary>
	private void InitTalismans()
	{
	    talismanSelect.GetComponent<TalismanSelectBehaviour>().Init();
		talSelectedDisplay.GetComponent<TalismanSelectBehaviour>().Init();
		
		// When nothing is chosen yet, or the saved choice was changed elsewhere (the talisman choose
		// screen), the profile's saved choice is used and pushed to both session and game models.
		if(selectedTalisman == null || selectedTalisman.id != PlayerProfileModel.Instance.selectedTalisman)
		{
			int talisman = PlayerProfileModel.Instance.selectedTalisman;
			
			selectedTalisman = PlayerProfileModel.Instance.talismans.talismans[talisman];
			
			SessionModel.Instance.talismanType = (Talisman.TYPE) selectedTalisman.id;
			GameModel.Instance.talismanType = SessionModel.Instance.talismanType; 
		}
		
		// Talisman id 2 is not kept on TURN_LIMIT levels. The entry at index 0 takes its place,
		// and its id is written back to the profile so OpenNoTalisman and later briefs check the
		// same talisman.
		if(PlayerProfileModel.Instance.levels.levelInfo[level].objective == "TURN_LIMIT" && selectedTalisman.id == 2)
		{
			selectedTalisman = PlayerProfileModel.Instance.talismans.talismans[0];
			SessionModel.Instance.talismanType = (Talisman.TYPE) selectedTalisman.id;
			GameModel.Instance.talismanType = SessionModel.Instance.talismanType; 

		    PlayerProfileModel.Instance.selectedTalisman = selectedTalisman.id;
            
            TalismanIconBehaviour talisman = talSelectedDisplay.GetComponent<TalismanSelectBehaviour>().talismans[0];
            talisman.talismanInfo = selectedTalisman;
            talSelectedDisplay.GetComponent<TalismanSelectBehaviour>().ChangeSelectedDisplay(true);
		}
		
		ChangeTalismanIcon();
	}
	
	/// <summary>
	/// Handles the SELECT message from a talisman icon. It copies the choice into the session and
	/// game models and the selected display, refreshes the icon, and closes the selector.
	/// CloseTalisman does nothing while backBtnEnabled is false, but talismanAnimation still plays.
	/// </summary>
	private void ChangeTalisman( TalismanIconBehaviour talisman )
	{
	    selectedTalisman = talisman.talismanInfo;

		SessionModel.Instance.talismanType = (Talisman.TYPE) selectedTalisman.id;
		GameModel.Instance.talismanType = SessionModel.Instance.talismanType; 
		
		TalismanIconBehaviour talismanIcon = talSelectedDisplay.GetComponent<TalismanSelectBehaviour>().talismans[0];
        talismanIcon.talismanInfo = selectedTalisman;
        talSelectedDisplay.GetComponent<TalismanSelectBehaviour>().ChangeSelectedDisplay(false);

		ChangeTalismanIcon();

        CloseTalisman();

        talismanAnimation.Play();
	}
	
	/// <summary>
	/// The icon sprite is named after the Talisman.TYPE name of the id. On levels without a scare
	/// meter, the icon, glow, change marker and quantity label are hidden, the frame gets fixed
	/// grey, black and white colours, and its collider is turned off so it cannot be tapped.
	/// </summary>
	private void ChangeTalismanIcon()
	{
		//handle NO SCARE METER LEVELS (no talismans allowed)
		if(_hasTalisman)
		{
			talismanAnimation.collider.enabled = true;
			talismanIcon.gameObject.SetActive(true);
			
			talismanIcon.SetSprite(((Talisman.TYPE) selectedTalisman.id).ToString());
			talismanBackDrop.spriteColor = HexConverter.HexToColor(selectedTalisman.backdropColor);
			talismanShade.spriteColor = HexConverter.HexToColor(selectedTalisman.shadeColor);
			talismanHighlight.spriteColor = HexConverter.HexToColor(selectedTalisman.highlightColor);

			talismanGlow.SetActive(true);
            talismanChange.SetActive(true);
			
			text[(int)TEXT.QTY_LABEL].gameObject.SetActive(true);
		}
		else
		{
			talismanAnimation.collider.enabled = false;
			talismanIcon.gameObject.SetActive(false);

			talismanBackDrop.spriteColor = HexConverter.HexToColor("999999");
			talismanShade.spriteColor = HexConverter.HexToColor("000000");
			talismanHighlight.spriteColor = HexConverter.HexToColor("FFFFFF");

			talismanGlow.SetActive(false);
            talismanChange.SetActive(false);
			
			text[(int)TEXT.QTY_LABEL].gameObject.SetActive(false);
		}
	}
	
    /// <summary>
    /// Shows the owned count for the selected talisman. It runs from Initialize, on UPDATE_TALISMAN
    /// and on CloseTalisman, and needs selectedTalisman to be non-null.
    /// </summary>
    private void SetOwnerQty()
    {
            text[(int)TEXT.QTY_LABEL].text = PlayerProfileModel.Instance.CountTalismanInventory(selectedTalisman.id.ToString());
            text[(int)TEXT.QTY_LABEL].Commit();
    }
	 private void OnPurchaseProgress(string progress)
	{
		SetOwnerQty();
	}
	
	/// <summary>
	/// The back buttons are locked first, and the profile is saved before the loading broadcast
	/// changes scene.
	/// </summary>
	private void Play()
	{
        Messenger<bool>.Broadcast("ENABLE_BACK_BUTTON", false, MessengerMode.DONT_REQUIRE_LISTENER);

		PlayerProfileModel.Instance.SaveToPlayerPrefs();
		
		SoundEffectManager.Instance.handleReset();

        if (noTalismanScreen != null)
            noTalismanScreen.SetActive(false);
		
		SessionModel.Instance.CurrentScene = "MainMenu";
        Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, "Empty", true);
	}
	
	private void OpenObjective()
	{
		levelDescrition.SetActive(true);
		blackOverlay.active = true;
	}
	
	/// <summary>
	/// Ignored while the BackBtnCloseBehaviour tween runs or the back button is locked. Otherwise
	/// the brief slides back to centre and the selected display moves away before the selector
	/// appears.
	/// </summary>
	private void OpenTalisman()
	{
        if (!GetComponent<BackBtnCloseBehaviour>().isTweening && backBtnEnabled)
        {
            nudgeIn();

            CloseSelectedTalDisplay();

            talismanSelect.SetActive(true);
            blackOverlay.active = true;
        }
	}
	
	private void CloseObjective()
	{
		UISoundManager.PlayButtonClick();
        levelDescrition.SetActive(false);
		blackOverlay.active = false;
	}
	
	/// <summary>
	/// Clearing _levelBriefOpened and then calling onTweenInComplete repeats the first-open steps,
	/// so the selected display comes back and the brief slides left again. This method does not
	/// hide talismanSelect itself.
	/// </summary>
	private void CloseTalisman()
	{
        if (backBtnEnabled)
        {
            _levelBriefOpened = false;
            onTweenInComplete();

            SetOwnerQty();

            UISoundManager.PlayButtonClick();
            Messenger.Broadcast("TALISMAN_SELECT_CLOSE", MessengerMode.DONT_REQUIRE_LISTENER);
        }
	}
	
	/// <summary>
	/// Play starts at once on levels without talismans. Otherwise it starts only when the inventory
	/// entry for the profile's selected id has at least one owned. A missing entry or zero owned
	/// opens the no-talisman popup instead, unless a tween is running or the back button is locked.
	/// </summary>
	private void OpenNoTalisman()
	{
        if (!_hasTalisman || !(PlayerProfileModel.Instance.levels.levelInfo[level].enableScareMeter))
        {
            Play();
        }
        else
        {
            string TalismanID = PlayerProfileModel.Instance.selectedTalisman.ToString();
            if (PlayerProfileModel.Instance.talismanInventory.ContainsKey(TalismanID))
            {
                TalismanInventoryVO b = PlayerProfileModel.Instance.talismanInventory[TalismanID];
                if (b.amountOwned > 0)
                {
                    Play();
                }
                else
                {
                    if (!GetComponent<BackBtnCloseBehaviour>().isTweening && backBtnEnabled)
                    {
                        nudgeIn();

                        CloseSelectedTalDisplay();

                        noTalismanScreen.SetActive(true);
                        noTalismanScreen.GetComponent<NoTalismansPopupBehaviour>().SetTalismanInfo(selectedTalisman);
                    }
                }
            }
            else
            {
                if (!GetComponent<BackBtnCloseBehaviour>().isTweening && backBtnEnabled)
                {
                    nudgeIn();

                    CloseSelectedTalDisplay();
                    
                    noTalismanScreen.SetActive(true);
                    noTalismanScreen.GetComponent<NoTalismansPopupBehaviour>().SetTalismanInfo(selectedTalisman);
                }
            }
        }// end if user has talisman powerup
	}
	
	/// <summary>
	/// Closes the popup and opens the store. With money at or above MIN_TALISMAN_COST, the talisman
	/// purchase page opens. Otherwise the store opens on BUNDLE and the purchase-after flag is
	/// cleared.
	/// </summary>
	private void CloseNoTalisman()
	{
        if (backBtnEnabled)
        {
            noTalismanScreen.SetActive(false);

            if (PlayerProfileModel.Instance.money >= StoreBehaviour.MIN_TALISMAN_COST)
            {
                OnShowTalismanPurchase();
            }
            else
            {
                StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;
                Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.BUNDLE, true, ((Talisman.TYPE)selectedTalisman.id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
	}

    /// <summary>
    /// Has no effect on levels without talismans, where Update keeps the buttons on instead.
    /// </summary>
    private void onBackBtnEnabled(bool isEnabled)
    {
        if (_hasTalisman)
        {
            backBtnEnabled = isEnabled;

            closeButton.enabled = isEnabled;
            tSelectClose.enabled = isEnabled;
        }
    }

    /// <summary>
    /// Sets the purchase-after flag and asks the store to open on TALISMAN for the selected
    /// talisman type.
    /// </summary>
    private void OnShowTalismanPurchase()
    {
        StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = true;
        Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.TALISMAN, false, ((Talisman.TYPE)selectedTalisman.id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
       
    }
	
	private void Close()
	{
        CloseSelectedTalDisplay();

		UISoundManager.PlayButtonClick();
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
	}

    /// <summary>
    /// Returns early while the popup tweens with the selected display active. When the selector is
    /// not showing and the back button works, it replays the first-open steps to bring the display
    /// back and slide the brief.
    /// </summary>
    private void OnStoreHidden()
    {
        if (GetComponent<BackBtnCloseBehaviour>().isTweening && talSelectedDisplay.activeInHierarchy)
            return;

        if (!talismanSelect.activeInHierarchy && backBtnEnabled)
        {
            _levelBriefOpened = false;
            onTweenInComplete();
        }
    }

    /// <summary>
    /// Tweens the x position to -260 over one second and keeps y and z. nudgeIn does the same with
    /// x set to 0.
    /// </summary>
    private void nudgeOut()
    {
        //Only nudge if this level has any active talismans
        if (_hasTalisman)
            iTweenExtensions.MoveTo(gameObject, new Vector3(-260, transform.localPosition.y, transform.localPosition.z), 1f, iTween.EaseType.easeOutQuint, true);
    }

    private void nudgeIn()
    {
        //Only nudge if this level has any active talismans
        if (_hasTalisman)
            iTweenExtensions.MoveTo(gameObject, new Vector3(0, transform.localPosition.y, transform.localPosition.z), 1f, iTween.EaseType.easeOutQuint, true);
    }

    private void CloseSelectedTalDisplay()
    {
        TalismanSelectBehaviour tb = talSelectedDisplay.GetComponent<TalismanSelectBehaviour>();
        // Sends the selected display back to its startPosition over 0.75 seconds.
        tb.MoveSelectedDisplay(tb.startPosition, 0.75f, true);
    }

    /// <summary>
    /// The close button is turned on every time. The selected display and the slide run only on the
    /// first call after opening. nudgeOut is invoked by its method name 0.17 seconds later, so
    /// renaming that method stops the slide.
    /// </summary>
    private void onTweenInComplete()
    {
        closeButton.enabled = true;

        if (_hasTalisman && !_levelBriefOpened)
        {
            talSelectedDisplay.SetActive(true);
            Invoke("nudgeOut", 0.17f);
        }
        
        _levelBriefOpened = true;
    }
}
