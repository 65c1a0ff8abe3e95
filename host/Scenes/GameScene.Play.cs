using UnityEngine;

namespace Host
{
	// Playing the level: the input that places the queue's front visitor in a tapped room
	// (GameInputBehaviour: a released pointer, or the gamepad's INPUT_CELL_SELECTED, cast as a ray
	// onto the rooms' colliders); the HUD (the score bar with its stars and score, the floor
	// counter, the token counter the cleared floors' tokens fly to, the player's Boo Bucks); the
	// multiplier effect over the bottom floor, which counts a cleared floor's rooms one by one and
	// then its floor score; and the scenery's parts that answer the camera's climb and the giant
	// monster's stomp.
	public static partial class GameScene
	{
		public static GameObject UpperLeft;
		public static GameObject UpperRight;

		static void BuildPlay()
		{
			Make.Obj("GameInput").AddComponent<GameInputBehaviour>();

			UpperLeft = Shared.Anchor("UpperLeftAnchor", ScaledTk2dCameraAnchor.Anchor.UpperLeft, Camera, UI);
			UpperRight = Shared.Anchor("UpperRightAnchor", ScaledTk2dCameraAnchor.Anchor.UpperRight, Camera, UI);
			BuildScoreBar();
			BuildFloorCounter();
			BuildTokenCounter();
			BuildMultiplierEffect();

			GameObject.Find("Backgrounds").AddComponent<BackgroundContainerScript>();
			// The clouds below the hotel sink out of view as it climbs.
			GameObject clouds = GameObject.Find("CloudsContainer");
			clouds.transform.Find("BottomBack").gameObject.AddComponent<PanningBGElementBehaviour>();
			clouds.transform.Find("BottomFront").gameObject.AddComponent<PanningBGElementBehaviour>();
		}

		// The score bar (ScoreBarBehaviour): a fill that slides right as the score grows, the three
		// stars it lights at the level's rank scores, a slime drip on its frame, and the score.
		static void BuildScoreBar()
		{
			GameObject go = Make.Obj("ScoreBar", UpperLeft, 450, -110, -20);
			Make.Sprite("Frame", go, "ScoreBarFrame", 0, 40, 0);
			ScoreBarBehaviour bar = go.AddComponent<ScoreBarBehaviour>();
			bar.bar = Make.Sprite("Bar", go, "ScoreBarFill", -350, 40, 5);
			bar.stars = new System.Collections.Generic.List<tk2dSprite>();
			for(int i = 1; i <= 3; i++)
			{
				bar.stars.Add(Make.Sprite("Star" + i, go, "hhLvlStar15_0001", 0, 40, -1));
			}
			SlimeDripAnimation drip = Make.Sprite("SlimeDrip", go, "SlimeDrip", -300, 0, -1).gameObject.AddComponent<SlimeDripAnimation>();
			drip.scaleX = new float[] { 1f, 1f, 1f };
			drip.scaleY = new float[] { 1f, 1.4f, 1f };
			drip.times = new float[] { 0f, 1.2f, 2f };
			Make.Text("txtScore", go, "0", 0, -40, -1).gameObject.AddComponent<ScoreLabelBehaviour>();
		}

		// The floor being played and the level's floors (FloorsClearedLabelBehaviour).
		static void BuildFloorCounter()
		{
			GameObject go = Make.Obj("Floors", UpperLeft, 120, -260, -20);
			Make.Sprite(go, "FloorsBadge");
			Make.Text("txtCurrentFloor", go, "", -40, 0, -1).gameObject.AddComponent<FloorsClearedLabelBehaviour>().isCurrentFloor = true;
			Make.Text("txtSlash", go, "/", 0, 0, -1);
			Make.Text("txtTotalFloors", go, "", 40, 0, -1).gameObject.AddComponent<FloorsClearedLabelBehaviour>();
		}

		// The tokens: the icon a dropped token flies to (TokenIconBehaviour: it swells and sparkles
		// as one lands), their count, and the Boo Bucks (MoneyLabelBehaviour).
		static void BuildTokenCounter()
		{
			GameObject icon = Make.Obj("TokenIcon", UpperRight, -560, -110, -20);
			Make.Sprite(icon, "TokenIcon");
			Make.Anim(icon, Make.Clip("TokenIconScale", 0.3f));
			GameObject sparkle = Make.Obj("HUDSparkleAnimParent", icon, 0, 0, -1);
			Make.Sprite("Sparkle", sparkle, "TokenHUDSparkle");
			Make.Anim(sparkle, Make.Clip("TokenHUDSparkle", 0.5f));
			icon.AddComponent<TokenIconBehaviour>();
			Make.Text("txtTokens", UpperRight, "0", -480, -110, -20).gameObject.AddComponent<TokensLabelBehaviour>();

			GameObject money = Make.Obj("Money", UpperRight, -820, -110, -20);
			Make.Sprite(money, "BooBucksCoin");
			Make.Text("txtMoney", money, "0", 80, 0, -1).gameObject.AddComponent<MoneyLabelBehaviour>();
		}

		// Where the bottom floor's rooms are on screen: LevelTileSystemManager puts the board's
		// right edge at resolution.x / 2 + columns * w / 2 - 10, its columns running leftwards, and
		// GameCameraBehaviour keeps the bottom floor h + h / 2.75 + 50 above the camera's middle,
		// its rooms h / 2 below that.
		static float ColumnX(int column)
		{
			TileSystemConfigVO c = Assets.TileConfig;
			return Shared.ResolutionWidth / 2f + c.columns * c.tileWidth / 2f - 10 - (column + 0.5f) * c.tileWidth;
		}

		static float BottomFloorY()
		{
			TileSystemConfigVO c = Assets.TileConfig;
			return Shared.ResolutionHeight / 2f + c.tileHeight + c.tileHeight / 2.75f + 50 - c.tileHeight / 2f;
		}

		// The multiplier effect (MultiplierEffectBehaviour) over the bottom floor: the multiplier
		// ("2×") that bursts in on a chain of clears, its sparkle, the scores of the inner rooms
		// (TileScore1..5 over columns 1..5), each of which calls the next as its rise ends
		// (MultiplierEffectBehaviourHelper), and the floor's score, whose pop ends the multiplier
		// (MultiplierEffectEnder).
		static void BuildMultiplierEffect()
		{
			float middle = ColumnX(Assets.TileConfig.columns / 2);
			GameObject go = Make.Obj("MultiplierEffect", UI, middle, BottomFloorY(), -30);
			MultiplierEffectBehaviour effect = go.AddComponent<MultiplierEffectBehaviour>();
			effect.combo = Make.Sprite("Combo", go, "Combo", -500, 80, 0).gameObject;

			effect.multiplierEffect = Make.Obj("MultiplierBurst", go, -500, 0, 0);
			Make.Sprite(effect.multiplierEffect, "MultiplierBurst");
			Make.Anim(effect.multiplierEffect, Make.Clip("MultiplierEffectAnimation", 0.5f), Make.Clip("MultiplierEffectAnimationNext", 0.5f), Make.Clip("MultiplierEffectAnimationEnd", 0.5f));
			effect.multiplier = Make.Text("txtMultiplier", effect.multiplierEffect, "1×", 0, 0, -1).gameObject;

			effect.sparkle = Make.Sprite("Sparkle", go, "MultiplierSparkle", -500, 0, -2).gameObject;
			Make.Anim(effect.sparkle, Make.Clip("MultiplierSparkle", 0.5f));

			effect.textMesh = new tk2dTextMesh[Assets.TileConfig.columns - 2];
			for(int i = 0; i < effect.textMesh.Length; i++)
			{
				tk2dTextMesh score = Make.Text("TileScore" + (i + 1), go, "", ColumnX(i + 1) - middle, 0, -3);
				Make.Anim(score.gameObject, Make.Clip("TileScoreRise", 0.3f, 0.3f, "AnimateTileScoreCall"));
				score.gameObject.AddComponent<MultiplierEffectBehaviourHelper>();
				effect.textMesh[i] = score;
			}

			tk2dTextMesh floor = Make.Text("FloorScore", go, "", 0, 120, -4);
			Make.Anim(floor.gameObject, Make.Clip("FloorScorePop", 1f, 1f, "AnimateMultiplierEnd"));
			floor.gameObject.AddComponent<MultiplierEffectEnder>();
			effect.floorScore = floor;
		}
	}
}
