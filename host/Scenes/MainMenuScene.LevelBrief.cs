using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The level brief (LevelBriefingScreen: LevelBriefBehaviour), opened from the level bar: the
	// level's number, objective (tap it for the goal), best score and stars, the picked talisman with
	// how many are owned (tap it for the picker), Play and Close. It drops in and out
	// (TweenInOutBehaviour, which also takes the close button's "Close"), and the back key closes it
	// (BackBtnCloseBehaviour). Inside: the objective panel, the talisman picker (TalismanSelect: one
	// card a talisman, sliding in and out), the picked talisman's card that slides out beside the
	// brief (TalismanSelectedDisplay), and the popup Play shows when none of the picked talisman is
	// owned (NoTalismanPopup, whose button opens the store). All but the brief start switched off.
	public static partial class MainMenuScene
	{
		// Where the brief and the picker wait, above the screen, when not shown.
		static readonly Vector3 BriefOffScreen = new Vector3(0, 1600, 0);
		const float BriefTweenTime = 0.5f;

		static TalismanSelectBehaviour talismanPicker;

		static partial void BuildLevelBrief()
		{
			GameObject brief = LevelBriefingScreen;
			Make.Sprite(brief, "LevelBriefBackdrop");
			LevelBriefBehaviour behaviour = brief.AddComponent<LevelBriefBehaviour>();

			Make.Tween(brief, BriefOffScreen, BriefTweenTime, iTween.EaseType.easeOutQuint);
			Make.BackKey(brief, brief, "Close");

			// Texts in LevelBriefBehaviour's TEXT order; the goal (OBJECTIVE_DESC) is in the
			// objective panel, the count owned (QTY_LABEL) on the talisman.
			GameObject description = Make.Off("LevelDescription", brief, 0, 0, -60);
			tk2dTextMesh level = Make.Text("txtLevel", brief, "", 0, 420, -2);
			tk2dTextMesh goal = Make.Text("txtObjectiveDesc", description, "", 0, 40, -2);
			tk2dTextMesh info = Make.Text("txtObjectiveInfo", brief, "", 120, 200, -2);
			tk2dTextMesh scoreLabel = Make.Text("txtScoreLabel", brief, "BEST SCORE", -200, 20, -2);
			tk2dTextMesh score = Make.Text("txtScore", brief, "", -200, -40, -2);

			GameObject banner = Make.Obj("Banner", brief, 0, 420, -1);
			behaviour.banner = banner.AddComponent<tk2dStaticSpriteBatcher>();
			behaviour.banner.batchedSprites = new tk2dBatchedSprite[] { new tk2dBatchedSprite(), new tk2dBatchedSprite(), new tk2dBatchedSprite() };

			behaviour.objectiveColor = Make.Sprite("ObjectiveColor", brief, "ObjectiveColor", -320, 200, -1);
			tk2dButton objective = Make.Button("btnObjective", brief, "NORMAL", 160, 160, brief, "OpenObjective", -320, 200, -2);
			behaviour.objectiveIcon = objective.GetComponent<tk2dSprite>();

			behaviour.stars = new List<tk2dSprite>();
			for(int i = 0; i < 3; i++)
			{
				behaviour.stars.Add(Make.Sprite("Star" + (i + 1), brief, "LevelBriefStar", -320 + 120 * i, -160, -2));
			}

			// The picked talisman: tap to change it (its Animation plays on a change).
			tk2dButton talisman = Make.Button("btnTalisman", brief, "TalismanFrame", 240, 240, brief, "OpenTalisman", 240, -60, -2);
			behaviour.talismanAnimation = Make.Anim(talisman.gameObject, Make.Clip("TalismanChangeAnimation", 0.5f));
			behaviour.talismanBackDrop = Make.Sprite("Backdrop", talisman.gameObject, "TalismanBackdrop", 0, 0, 3).gameObject.AddComponent<AnimatableSprite>();
			behaviour.talismanShade = Make.Sprite("Shade", talisman.gameObject, "TalismanShade", 0, 0, 2).gameObject.AddComponent<AnimatableSprite>();
			behaviour.talismanHighlight = Make.Sprite("Highlight", talisman.gameObject, "TalismanHighlight", 0, 0, 1).gameObject.AddComponent<AnimatableSprite>();
			behaviour.talismanIcon = Make.Sprite("Icon", talisman.gameObject, "POSESSION", 0, 0, -1);
			behaviour.talismanGlow = Make.Sprite("Glow", talisman.gameObject, "TalismanGlow", 0, 0, 4).gameObject;
			behaviour.talismanChange = Make.Text("txtChange", talisman.gameObject, "CHANGE", 0, -150, -1).gameObject;
			tk2dTextMesh qty = Make.Text("txtQty", talisman.gameObject, "", 90, -90, -2);

			behaviour.text = new List<tk2dTextMesh> { level, goal, info, scoreLabel, score, qty };

			Make.Button("btnPlay", brief, "btnPlay", 320, 120, brief, "OpenNoTalisman", 200, -380, -2);
			behaviour.closeButton = Make.Button("btnClose", brief, "btnClose", 100, 100, brief, "Close", 460, 440, -2);

			// Dims the brief behind the objective panel and the picker (which fades it in and out),
			// and takes the taps meant for the brief meanwhile.
			behaviour.blackOverlay = Make.Off("BlackOverlay", brief, 0, 0, -40);
			Make.Sprite(behaviour.blackOverlay, "BlackOverlay").color = new Color(0, 0, 0, 0.75f);
			Make.Box(behaviour.blackOverlay, Shared.ResolutionWidth, Shared.ResolutionHeight);

			behaviour.levelDescrition = description;
			Make.Sprite(description, "ObjectivePanel");
			Make.Button("btnClose", description, "btnClose", 100, 100, brief, "CloseObjective", 300, 200, -2);

			behaviour.talismanSelect = BuildTalismanPicker(brief, behaviour);
			behaviour.talSelectedDisplay = BuildSelectedTalisman(brief);
			behaviour.noTalismanScreen = BuildNoTalismanPopup(brief);

			// The brief opens from the level bar's start button (MenuBarBehaviour.startButton:
			// MainMenuScreenBehaviour.SelectLevel), which the level select part builds before this
			// one; until it does, a plain start button in its place.
			if(MainMenuScreen.transform.Find("MenuBar/btnStart") == null)
			{
				GameObject bar = Make.Obj("MenuBar", MainMenuScreen, 0, -600, -20);
				Make.Button("btnStart", bar, "btnStart", 320, 120, MainMenuScreen, "SelectLevel", 350, 0, -1);
			}
		}

		// The picker: a card for each talisman (TalismanConfig order), a close button, and the
		// warning shown on a locked talisman the player can't afford (with the way to the Boo Bucks
		// store).
		static GameObject BuildTalismanPicker(GameObject brief, LevelBriefBehaviour behaviour)
		{
			GameObject picker = Make.Off("TalismanSelect", brief, 0, 0, -80);
			Make.Sprite(picker, "TalismanSelectBackdrop");
			talismanPicker = picker.AddComponent<TalismanSelectBehaviour>();
			talismanPicker.talismans = new List<TalismanIconBehaviour>();
			for(int i = 0; i < 3; i++)
			{
				talismanPicker.talismans.Add(TalismanCard("Talisman" + i, picker, -450 + 450 * i, 0, false));
			}
			behaviour.tSelectClose = Make.Button("btnClose", picker, "btnClose", 100, 100, brief, "CloseTalisman", 660, 360, -2);

			GameObject warning = Make.Off("OutOfBooBucks", picker, 0, 0, -20);
			Make.Sprite(warning, "PopupBackdrop");
			Make.Text("txtMessage", warning, "NOT ENOUGH BOO BUCKS", 0, 80, -1);
			Make.Button("btnGetBooBucks", warning, "btnGetBooBucks", 320, 120, picker, "ShowBoobucks", -180, -100, -1);
			Make.Button("btnOk", warning, "btnOk", 200, 120, picker, "CloseWarning", 180, -100, -1);
			talismanPicker.outOfBoobucks = warning;

			TweenInOutBehaviour tween = Make.Tween(picker, BriefOffScreen, BriefTweenTime, iTween.EaseType.easeOutQuint);
			tween.isTalismanSelect = true;
			tween.overlay = behaviour.blackOverlay.GetComponent<tk2dSprite>();
			Make.BackKey(picker, brief, "CloseTalisman");
			return picker;
		}

		// The picked talisman's card, beside the brief once it is in (TalismanSelectBehaviour puts
		// it off screen on waking and slides it in).
		static GameObject BuildSelectedTalisman(GameObject brief)
		{
			GameObject display = Make.Off("TalismanSelectedDisplay", brief);
			TalismanSelectBehaviour select = display.AddComponent<TalismanSelectBehaviour>();
			select.isDisplay = true;
			select.talismans = new List<TalismanIconBehaviour> { TalismanCard("Talisman", display, 0, 0, true) };
			return display;
		}

		static GameObject BuildNoTalismanPopup(GameObject brief)
		{
			GameObject popup = Make.Off("NoTalismanPopup", brief, 0, 0, -100);
			Make.Sprite(popup, "PopupBackdrop");
			NoTalismansPopupBehaviour behaviour = popup.AddComponent<NoTalismansPopupBehaviour>();
			behaviour.backdrop = Make.Sprite("Backdrop", popup, "TalismanBackdrop", 0, 100, -3);
			behaviour.shade = Make.Sprite("Shade", popup, "TalismanShade", 0, 100, -4);
			behaviour.highlight = Make.Sprite("Highlight", popup, "TalismanHighlight", 0, 100, -5);
			behaviour.shine = Make.Sprite("Shine", popup, "TalismanShine", 0, 100, -6);
			behaviour.icon = Make.Sprite("Icon", popup, "POSESSION", 0, 100, -7);
			Make.Text("txtMessage", popup, "YOU HAVE NONE OF THIS TALISMAN", 0, -60, -1);
			Make.Button("btnGetMore", popup, "btnGetMore", 320, 120, brief, "CloseNoTalisman", 0, -180, -1);
			return popup;
		}

		// A talisman's card (TalismanIconBehaviour): tap it to pick the talisman, or to unlock it
		// when locked; its store button (btnStore) opens the store on it. `display` is the picked
		// talisman's card, which has neither. Its texts start empty, as the inspector saved them.
		public static TalismanIconBehaviour TalismanCard(string name, GameObject parent, float x, float y, bool display)
		{
			GameObject go = Make.Obj(name, parent, x, y, -1);
			Make.Button(go, "TalismanCard", 400, 520, null, null);
			TalismanIconBehaviour card = go.AddComponent<TalismanIconBehaviour>();
			card.isDisplayIcon = display;
			card.talName = card.talDesc = "";
			card.talTier1Name = card.talTier1Desc = card.talTier2Name = card.talTier2Desc = card.talTier3Name = card.talTier3Desc = "";

			card.talismanBackDrop = Make.Sprite("Backdrop", go, "TalismanBackdrop", 0, 120, -1);
			card.talismanShade = Make.Sprite("Shade", go, "TalismanShade", 0, 120, -2);
			card.talismanHighlight = Make.Sprite("Highlight", go, "TalismanHighlight", 0, 120, -3);
			card.talismanIcon = Make.Sprite("Icon", go, "POSESSION", 0, 120, -4);
			card.txtName = Make.Text("txtName", go, "", 0, 220, -1);
			card.txtDescription = Make.Text("txtDescription", go, "", 0, 0, -1);
			card.txtQty = Make.Text("txtQty", go, "", 120, 60, -5);
			card.txtTier1Name = Make.Text("txtTier1Name", go, "", 0, -60, -1);
			card.txtTier1Desc = Make.Text("txtTier1Desc", go, "", 0, -90, -1);
			card.txtTier2Name = Make.Text("txtTier2Name", go, "", 0, -130, -1);
			card.txtTier2Desc = Make.Text("txtTier2Desc", go, "", 0, -160, -1);
			card.txtTier3Name = Make.Text("txtTier3Name", go, "", 0, -200, -1);
			card.txtTier3Desc = Make.Text("txtTier3Desc", go, "", 0, -230, -1);
			card.lockedText = Make.Text("txtLocked", go, "LOCKED", 0, -120, -2).gameObject;
			card.unlockButton = Make.Sprite("Unlock", go, "btnUnlock", 0, -200, -2).gameObject;
			card.selectedDisplay = Make.Off("Selected", go, 0, 0, -6);
			Make.Sprite(card.selectedDisplay, "TalismanSelected");

			GameObject overlay = Make.Sprite("SelectedOverlay", go, "TalismanSelectedOverlay", 0, 0, -7).gameObject;
			Make.Anim(overlay, Make.Clip("TalismanSelectedAnimation", 0.5f));
			Make.Button("btnStore", go, "btnStore", 200, 80, go, "handleStoreButton", 0, -300, -2);
			return card;
		}

		// After every part is built: the picker's way to the Boo Bucks store is the store part's
		// store (BuildStore).
		static void FinishLevelBrief()
		{
			talismanPicker.store = StoreOverlay;
		}
	}
}
