using UnityEngine;

namespace Host
{
	// The level intro: the card (LevelStartPopupBehaviour) that waits above the screen, drops in on
	// SHOW_LEVEL_INTRO with the level's number, goal and points a floor, hangs, and leaves, starting
	// the level; and the level number at the top of the screen (LevelObjectivesUIBehaviour: the
	// normal badge, or the large one on target score levels).
	public static partial class GameScene
	{
		static partial void BuildLevelStart()
		{
			BuildIntroCard();
			LevelNumber("LevelNumber", LevelObjectivesUIBehaviour.TYPE.LEVEL_NUMBER, "LevelNumberBadge");
			LevelNumber("LevelNumberLarge", LevelObjectivesUIBehaviour.TYPE.LEVEL_NUMBER_LARGE, "LevelNumberBadgeLarge");
		}

		static void BuildIntroCard()
		{
			GameObject card = Make.Obj("LevelStartPopup", MiddleCenter);
			Make.Sprite(card, "LevelStartCard");
			// While it is up it covers the board and takes the taps meant for it.
			Make.Box(card, 1000, 800);

			GameObject banner = Make.Obj("Banner", card, 0, 300, -1);
			tk2dStaticSpriteBatcher fill = banner.AddComponent<tk2dStaticSpriteBatcher>();
			fill.batchedSprites = new tk2dBatchedSprite[] { new tk2dBatchedSprite(), new tk2dBatchedSprite(), new tk2dBatchedSprite() };

			LevelStartPopupBehaviour popup = card.AddComponent<LevelStartPopupBehaviour>();
			popup.bannerFill = fill;
			popup.bannerText = Make.Text("txtBanner", card, "", 0, 300, -2);
			popup.objectiveColor = Make.Sprite("ObjectiveColor", card, "ObjectiveColor", -300, 120, -1);
			popup.objectiveIcon = Make.Sprite("ObjectiveIcon", card, "NORMAL", -300, 120, -2);
			popup.objectiveHeader = Make.Text("txtObjectiveHeader", card, "", 80, 160, -2);
			popup.objectiveInfo = Make.Text("txtObjectiveInfo", card, "", 80, 80, -2);
			popup.ghostSprite = Make.Sprite("Ghost", card, "LevelStartGhost", 300, -150, -2);
			popup.pointsLabel = Make.Text("txtPointsPerFloor", card, "", 0, -60, -2);
			popup.score1 = Make.Text("txtScore1", card, "", -120, -160, -2);
			popup.score2 = Make.Text("txtScore2", card, "", 120, -160, -2);
		}

		static void LevelNumber(string name, LevelObjectivesUIBehaviour.TYPE type, string badge)
		{
			GameObject go = Make.Obj(name, UpperCenter, 0, -90, -20);
			Make.Sprite(go, badge);
			LevelObjectivesUIBehaviour label = go.AddComponent<LevelObjectivesUIBehaviour>();
			label.MyType = type;
			label.MyText = Make.Text("txtLevelNumber", go, "", 0, 0, -1);
		}
	}
}
