using UnityEngine;

namespace Host
{
	// The level select on the menu screen: the strip of level tiles (MenuTileSystemBehaviour paints
	// one tile a level; LevelSelectScrollBehaviour drags, flicks and snaps it; LevelUnlockBehaviour
	// plays the unlock), the arrow buttons that slide in at the screen's edges while browsing, and
	// the level bar (MenuBarBehaviour) under it.
	public static partial class MainMenuScene
	{
		public const float LevelTileWidth = 800;
		public const float LevelTileHeight = 800;

		static partial void BuildLevelSelect()
		{
			// The scroll measures in world x with the screen's middle at half the right bound's
			// local x, so the strip's frame starts at the screen's left edge and the bounds sit
			// at both edges.
			GameObject levelSelect = Make.Obj("LevelSelect", MainMenuScreen, -Shared.ResolutionWidth / 2f, 0, 0);
			GameObject leftBound = Make.Obj("LeftBound", levelSelect, 0, 0, 0);
			GameObject rightBound = Make.Obj("RightBound", levelSelect, Shared.ResolutionWidth, 0, 0);

			// The arrows slide in to 250 units inside the screen's edges and out again (their
			// positions as the scroll tweens them), in front of the strip.
			GameObject leftEdge = Make.Obj("NavLeftEdge", MainMenuScreen, -Shared.ResolutionWidth / 2f, 0, 0);
			GameObject rightEdge = Make.Obj("NavRightEdge", MainMenuScreen, Shared.ResolutionWidth / 2f, 0, 0);
			tk2dButton navLeft = Make.Button("btnNavLeft", leftEdge, "btnArrowLeft", 200, 200, null, null, -250, 0, -300);
			tk2dButton navRight = Make.Button("btnNavRight", rightEdge, "btnArrowRight", 200, 200, null, null, 250, 0, -300);

			MenuBarBehaviour bar = BuildMenuBar();

			// The strip: the tile system grows from its origin to the right in its own space and
			// is mirrored, so its position is its right edge, level 1 sits at the left and the
			// scroll's left and right bound checks hold. Its collider (sized by the tile system
			// to the strip, 800 high about the level select's middle) takes the drags.
			GameObject strip = Make.Obj("LevelSelectScroll", levelSelect, 0, LevelTileHeight / 2, 0);
			strip.transform.localScale = new Vector3(-1, 1, 1);
			Make.Box(strip, 1, 1);

			LevelSelectScrollBehaviour scroll = strip.AddComponent<LevelSelectScrollBehaviour>();
			scroll.leftBound = leftBound;
			scroll.rightBound = rightBound;
			scroll.navLeft = navLeft;
			scroll.navRight = navRight;
			scroll.startButton = bar.startButton;
			scroll.camera = Camera;
			scroll.isLockOnStop = true;
			scroll.hasInertia = true;

			MenuTileSystemBehaviour tiles = strip.AddComponent<MenuTileSystemBehaviour>();
			tiles.MyType = MenuTileSystemBehaviour.TYPE.LEVEL;
			Rotorz.Tile.Brush brush = new Rotorz.Tile.Brush();
			brush.name = "LevelTileBrush";
			brush.prefab = Assets.LevelTile;
			tiles.MyBrush = brush;
			tiles.MyJsonData = (TextAsset)Resources.Load("JSONAssets/LevelInfo");
			tiles.TileWidth = LevelTileWidth;
			tiles.TileHeight = LevelTileHeight;
			tiles.TileDepth = 1;

			strip.AddComponent<LevelUnlockBehaviour>();

			BuildHotelChoice();
		}

		// The level bar at the bottom of the menu screen: the chosen level's number, best stars and
		// objective (icon, colour, banners), Start (opens the level brief), and the Play Games
		// sign-in or leaderboard button.
		static MenuBarBehaviour BuildMenuBar()
		{
			GameObject barObject = Make.Obj("MenuBar", MainMenuScreen, 0, -600, -20);
			MenuBarBehaviour bar = barObject.AddComponent<MenuBarBehaviour>();
			bar.banner = Banner("Banner", barObject, 0, 80);
			bar.bannerBottom = Banner("BannerBottom", barObject, 0, -80);
			bar.objectiveColor = Make.Sprite("ObjectiveColor", barObject, "ObjectiveBadge", -600, 0, -1);
			bar.objectiveIcon = Make.Sprite("ObjectiveIcon", barObject, "NORMAL", -600, 0, -2);
			bar.lvlText = Make.Text("txtLevel", barObject, "", -250, 40, -1);
			bar.stars = new System.Collections.Generic.List<tk2dSprite>();
			for(int i = 0; i < 3; i++)
			{
				bar.stars.Add(Make.Sprite("Star" + (i + 1), barObject, "LevelStar", -350 + 100 * i, -40, -1));
			}
			bar.startButton = Make.Button("btnStart", barObject, "btnStart", 320, 120, MainMenuScreen, "SelectLevel", 350, 0, -1);
			bar.startText = Make.Text("txtStart", bar.startButton.gameObject, "", 0, 0, -1);
			bar.btnLeaderBoard = Make.Button("btnLeaderBoard", barObject, "btnLeaderBoard", 140, 140, MainMenuScreen, "ShowGameCenter", 750, 0, -1);
			bar.btnSignIn = Make.Button("btnSignIn", barObject, "btnGooglePlaySignIn", 140, 140, MainMenuScreen, "GPGSSignIn", 750, 0, -1);
			return bar;
		}

		static tk2dStaticSpriteBatcher Banner(string name, GameObject parent, float x, float y)
		{
			tk2dStaticSpriteBatcher banner = Make.Obj(name, parent, x, y, 1).AddComponent<tk2dStaticSpriteBatcher>();
			banner.batchedSprites = new tk2dBatchedSprite[3];
			for(int i = 0; i < banner.batchedSprites.Length; i++)
			{
				banner.batchedSprites[i] = new tk2dBatchedSprite();
			}
			return banner;
		}

		// The hotel picker of the menu (HotelChoiceButton, with silhouette guests in its windows):
		// its button hides itself on Awake and nothing in the game moves it in, so it stays hidden
		// and its guests never wake.
		static void BuildHotelChoice()
		{
			GameObject choice = Make.Obj("HotelChoice", MainMenuScreen, 0, 0, -50);
			Make.Sprite(choice, "HotelChoice");
			Make.Anim(choice,
				Make.Clip("MenuToStart", 0.5f, 0f, "AnimStartIfReverse", 0.5f, "AnimationComplete"),
				Make.Clip("MenuStartToMiddle", 0.5f, 0f, "StartInfoBoxReverse", 0.5f, "StartInfoBox", 0.5f, "AnimationComplete"),
				Make.Clip("MenuMiddleToEnd", 0.5f, 0.5f, "AnimationComplete"),
				Make.Clip("MenuToEnd", 0.5f, 0.5f, "AnimationComplete"));
			Make.Text("txtName", choice, "", 0, -200, -1);
			HotelChoiceButton button = choice.AddComponent<HotelChoiceButton>();
			button.displayName = "Hotel";

			GameObject guest = Make.Obj("Guest", Make.Obj("Windows", choice, 0, 0, -1));
			Make.Sprite(guest, "silhouetteGuest01");
			Make.Anim(guest, Make.Clip("HotelSillouetteGuest", 2f, 0f, "animationStart", 2f, "animationStop"));
			guest.AddComponent<HotelSillouetteGuestBehaviour>();
		}
	}
}
