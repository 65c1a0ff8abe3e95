using UnityEngine;

namespace Host
{
	// The windows that end a level, which _MainGameBehaviour copies into the middle of the screen
	// on GAME_OVER (GameScene.BuildLevelEnd wires them): "RetryWindowContainer", the win window
	// (LevelCompleteWindowBehaviour: level, score, Boo Bucks won, three stars that pop in one after
	// the other with the Boo Bucks of each new star rising over it, then Next), and
	// "LoseWindowContainer", the lose window (LevelLostWindowBehaviour: level, what was missed,
	// Retry, Level Select, Menu). Both slide in from above (TweenInOutBehaviour) and stand on the
	// back key's stack of windows (BackBtnCloseBehaviour), which keeps the back key off while they
	// show. Their buttons are RetryButtonBehaviour's: Next and Level Select go to the level select
	// (ReturnToLevelSelectScreen), Retry plays the level again (ReloadLevel), Menu goes to the main
	// menu (ReturnToTalismanScreen).
	public static partial class Assets
	{
		public static GameObject WinWindow;
		public static GameObject LoseWindow;

		static partial void RegisterLevelEnd()
		{
			WinWindow = BuildWinWindow();
			LoseWindow = BuildLoseWindow();
		}

		static GameObject BuildWinWindow()
		{
			GameObject window = EngineHost.CreatePrefab("RetryWindowContainer");
			LevelCompleteWindowBehaviour win = window.AddComponent<LevelCompleteWindowBehaviour>();
			win.banner = EndWindowFrame(window, "LevelCompleteBackdrop");
			win.levelNumberTextfield = Make.Text("txtLevel", window, "", 0, 420, -2);

			string[] names = { "Star1", "Star2", "Star3" };
			float[] xs = { -300, 0, 300 };
			win.stars = new StarRankBehaviour[3];
			win.starScores = new StarScoreBehaviour[3];
			for(int i = 0; i < 3; i++)
			{
				float y = i == 1 ? 200 : 150;
				GameObject star = Make.Obj(names[i], window, xs[i], y, -2);
				StarRankBehaviour rank = star.AddComponent<StarRankBehaviour>();
				rank.sprStar = Make.Sprite(star, "hhLvlStar_0001");
				rank.sprBurstOL = Make.Sprite("BurstOutline", star, "hhLvlStarBurstOutline", 0, 0, 1);
				rank.sprBurstUL = Make.Sprite("BurstRays", star, "hhLvlStarBurstRays", 0, 0, 2);
				win.stars[i] = rank;

				GameObject amount = Make.Obj("StarScore" + (i + 1), window, xs[i], y - 150, -3);
				Make.Text(amount, "");
				StarScoreBehaviour score = amount.AddComponent<StarScoreBehaviour>();
				score.icon = Make.Sprite("Icon", amount, "BooBucksIcon", -90, 0, 0);
				win.starScores[i] = score;
			}

			win.scoreTextfield = Make.Text("txtScore", window, "", 475, -340, -2);
			win.booBucksTextfield = Make.Text("txtBooBucks", window, "", 475, -440, -2);
			Make.Sprite("Icon", win.booBucksTextfield.gameObject, "BooBucksIcon", -200, 0, 0);

			GameObject next = Make.Obj("btnNext", window, -300, -420, -2);
			next.AddComponent<RetryButtonBehaviour>();
			Make.Button(next, "btnLevelEnd", 360, 140, next, "ReturnToLevelSelectScreen");
			win.nextButton = next.GetComponent<tk2dSprite>();
			win.nextButtonText = Make.Text("Label", next, "NEXT", 0, 0, -1);

			EndWindowMotion(window, next, "ReturnToLevelSelectScreen");
			return window;
		}

		static GameObject BuildLoseWindow()
		{
			GameObject window = EngineHost.CreatePrefab("LoseWindowContainer");
			LevelLostWindowBehaviour lose = window.AddComponent<LevelLostWindowBehaviour>();
			lose.banner = EndWindowFrame(window, "LevelFailedBackdrop");
			lose.levelNumberTextfield = Make.Text("txtLevel", window, "", 0, 420, -2);
			lose.levelLoseMessage = Make.Text("txtMessage", window, "", 0, 100, -2);

			// Retry holds the buttons' behaviour (which acts while its sprite shows); the other two
			// send theirs to it.
			GameObject retry = Make.Obj("btnRetry", window, 250, -250, -2);
			retry.AddComponent<RetryButtonBehaviour>();
			lose.retryButton = Make.Button(retry, "btnLevelEnd", 360, 140, retry, "ReloadLevel");
			Make.Text("Label", retry, "RETRY", 0, 0, -1);
			lose.closeButton = Make.Button("btnLevelSelect", window, "btnLevelEnd", 360, 140, retry, "ReturnToLevelSelectScreen", -300, -430, -2);
			Make.Text("Label", lose.closeButton.gameObject, "LEVELS", 0, 0, -1);
			tk2dButton menu = Make.Button("btnMenu", window, "btnLevelEnd", 360, 140, retry, "ReturnToTalismanScreen", 300, -430, -2);
			Make.Text("Label", menu.gameObject, "MENU", 0, 0, -1);

			EndWindowMotion(window, retry, "ReturnToLevelSelectScreen");
			return window;
		}

		// The window's backdrop, which takes the taps meant for the board under it, and its
		// banner, tinted by the level's objective.
		static tk2dStaticSpriteBatcher EndWindowFrame(GameObject window, string backdrop)
		{
			GameObject background = Make.Obj("Background", window, 0, 0, 5);
			Make.Sprite(background, backdrop);
			Make.Box(background, 1400, 1100);
			GameObject banner = Make.Obj("Banner", window, 0, 420, -1);
			tk2dStaticSpriteBatcher fill = banner.AddComponent<tk2dStaticSpriteBatcher>();
			fill.batchedSprites = new tk2dBatchedSprite[] { new tk2dBatchedSprite(), new tk2dBatchedSprite(), new tk2dBatchedSprite() };
			return fill;
		}

		static void EndWindowMotion(GameObject window, GameObject backTarget, string backMessage)
		{
			Make.Tween(window, new Vector3(0, Shared.ResolutionHeight, 0), 0.5f, iTween.EaseType.easeOutBack);
			Make.BackKey(window, backTarget, backMessage);
		}
	}
}
