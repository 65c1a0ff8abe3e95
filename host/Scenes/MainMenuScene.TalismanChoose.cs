using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The talisman choose screen (TalismanChooseScreenBehaviour), opened by the menu's Play: two
	// scrolling tile lists (talisman cards and creature packs) switched by two tabs, the selected
	// talisman's description, the Boo Bucks, the confirm popup for buying more of a talisman, and
	// the Back (the button and the back key), Store, Get more and Play buttons. The screen has
	// anchors of its own; its root sits at the world origin, so the scroll bounds' local x is a
	// world x as the scroll and the tile lists read it.
	public static partial class MainMenuScene
	{
		public static GameObject TalismanChooseScreen;

		const float TalismanTileWidth = 600;
		const float TalismanTileHeight = 270;
		const float CreatureTileWidth = 600;
		const float CreatureTileHeight = 540;

		static partial void BuildTalismanChoose()
		{
			RegisterTalismanChooseAssets();

			GameObject root = Make.Obj("TalismanChooseScreen", null, 0, 0, -50);
			TalismanChooseScreen = root;

			// The checkered backdrop (TChooseScreenBgBehaviour paints it from the two pattern brushes).
			Make.Obj("Background", root, 0, Shared.ResolutionHeight, 200).AddComponent<TChooseScreenBgBehaviour>();

			// Where the lists stop scrolling, and the glow shown at the edge a list hits.
			GameObject leftBound, rightBound;
			ScrollEdges(root, 1200, out leftBound, out rightBound);

			GameObject middle = Shared.Anchor("MiddleCenterAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, root);
			GameObject bottom = Shared.Anchor("BottomCenterAnchor", ScaledTk2dCameraAnchor.Anchor.LowerCenter, Camera, root);

			GameObject talismanBg = Make.Sprite("TalismanBg", middle, "TCTalismanBg", -512, 0, 20).gameObject;
			GameObject talismanBgR = Make.Sprite("TalismanBgR", middle, "TCTalismanBgR", 512, 0, 20).gameObject;
			GameObject creatureBg = Make.Sprite("CreatureBg", middle, "TCCreatureBg", -512, 0, 20).gameObject;
			GameObject creatureBgR = Make.Sprite("CreatureBgR", middle, "TCCreatureBgR", 512, 0, 20).gameObject;
			GameObject talismanBgFlat = Make.Sprite("TalismanBgFlat", middle, "TCTalismanBgFlat", 0, 0, 30).gameObject;
			GameObject creatureBgFlat = Make.Sprite("CreatureBgFlat", middle, "TCCreatureBgFlat", 0, 0, 30).gameObject;

			// The lists: each tile system is turned about y so that its columns run leftwards from
			// its origin, as the scroll's bounds (left edge = x - width) expect.
			GameObject talismans = TileContainer("TalismanTileContainer", middle);
			MenuTileSystemBehaviour talismanTiles = talismans.AddComponent<MenuTileSystemBehaviour>();
			talismanTiles.MyType = MenuTileSystemBehaviour.TYPE.TALISMANS;
			talismanTiles.MyBrush = (Brush)Resources.Load("TileBrushes/TalismanSelectButton", typeof(Brush));
			talismanTiles.MyJsonData = (TextAsset)Resources.Load("JSONAssets/TalismanConfig", typeof(TextAsset));
			talismanTiles.TileWidth = TalismanTileWidth;
			talismanTiles.TileHeight = TalismanTileHeight;
			talismanTiles.TileDepth = 1;
			Scroll(talismans, leftBound, rightBound, false);

			GameObject creatures = TileContainer("CreatureTileContainer", middle);
			MenuTileSystemBehaviour creatureTiles = creatures.AddComponent<MenuTileSystemBehaviour>();
			creatureTiles.MyType = MenuTileSystemBehaviour.TYPE.STORE_ITEMS;
			creatureTiles.MyStorePage = MenuTileSystemBehaviour.STORE_PAGE.CREATURES;
			creatureTiles.MyBrush = (Brush)Resources.Load("TileBrushes/CreaturePackSelectButton", typeof(Brush));
			creatureTiles.MyJsonData = (TextAsset)Resources.Load("TextAssets/StoreItemList", typeof(TextAsset));
			creatureTiles.TileWidth = CreatureTileWidth;
			creatureTiles.TileHeight = CreatureTileHeight;
			creatureTiles.TileDepth = 1;
			Scroll(creatures, leftBound, rightBound, true);
			creatures.AddComponent<CreaturePackContainerBehaviour>().creaturePacksConfig = (TextAsset)Resources.Load("JSONAssets/visitors/visitorPackConfig", typeof(TextAsset));

			// The overlay that covers a tab switch; the tabs stay locked for its length.
			GameObject overlay = Make.Sprite("TransitionOverlay", middle, "TCTransitionOverlay", 0, 0, -20).gameObject;
			Make.Anim(overlay, Make.Clip("TCTransitionAnimation", 0.6f));
			TalismanTab("TabTalismans", middle, TalismanTabButtonBehaviour.TYPE.TALISMANS, "TALISMANS", -700);
			TalismanTab("TabCreatures", middle, TalismanTabButtonBehaviour.TYPE.CREATURES, "CREATURES", -350);

			SelectedItemIcon("SelectedTalisman", middle, SelectedItemIconBehaviour.TYPE.TALISMAN, 350);
			SelectedItemIcon("SelectedCreaturePack", middle, SelectedItemIconBehaviour.TYPE.CREATURE, 500);

			GameObject booBucks = Make.Sprite("BooBucks", middle, "BooBucks", 750, 600, -10).gameObject;
			booBucks.AddComponent<BooBucksBehavour>()._txtBooBucks = Make.Text("txtBooBucks", booBucks, "", 80, 0, -1);

			Make.Button("btnBack", middle, "btnBack", 200, 120, root, "Back", -850, -600, -10);
			Make.Button("btnStore", middle, "btnStore", 200, 120, root, "Store", -450, -600, -10);
			Make.Button("btnGetMore", middle, "btnGetMore", 200, 120, root, "GetMore", 350, -600, -10);
			Make.Button("btnPlay", middle, "btnPlay", 300, 120, root, "Play", 800, -600, -10);

			BuildPurchaseConfirmation(middle);

			GameObject description = Make.Sprite("DescriptionBox", bottom, "TCDescriptionBox", 0, 280, -10).gameObject;
			Make.Text("txtDesc", description, "", 0, 0, -1);

			// Added last, so that in the first frame the anchors' and the lists' Start (which place
			// and build them) run before the screen's Start, which reads the lists' first tiles.
			TalismanChooseScreenBehaviour screen = root.AddComponent<TalismanChooseScreenBehaviour>();
			screen.talismanBg = talismanBg;
			screen.talismanBgR = talismanBgR;
			screen.creatureBg = creatureBg;
			screen.creatureBgR = creatureBgR;
			screen.talismanBgFlat = talismanBgFlat;
			screen.creatureBgFlat = creatureBgFlat;
			Make.BackKey(root, root, "Back");
		}

		// A list's container: the collider MenuTileSystemBehaviour sizes to the grid, 270 above the
		// middle so that its rows sit around it.
		static GameObject TileContainer(string name, GameObject parent)
		{
			GameObject go = Make.Obj(name, parent, 0, 270, 0);
			go.transform.localRotation = Quaternion.Euler(0, 180, 0);
			Make.Box(go, 1, 1);
			return go;
		}

		// The bounds a screen's lists scroll between (at x 0 and rightX of the root) and the glow bars
		// at the screen's edges, found by name (ScrollLimitGlowBarLeft/Right) by the lists' scroll.
		static void ScrollEdges(GameObject root, float rightX, out GameObject leftBound, out GameObject rightBound)
		{
			leftBound = Make.Obj("LeftBound", root, 0, Shared.ResolutionHeight / 2f, 0);
			rightBound = Make.Obj("RightBound", root, rightX, Shared.ResolutionHeight / 2f, 0);
			Make.Sprite("ScrollLimitGlowBarLeft", root, "ScrollLimitGlowBar", 40, Shared.ResolutionHeight / 2f, -5).color = new Color(1, 1, 1, 0);
			Make.Sprite("ScrollLimitGlowBarRight", root, "ScrollLimitGlowBar", Shared.ResolutionWidth - 40, Shared.ResolutionHeight / 2f, -5).color = new Color(1, 1, 1, 0);
		}

		// Its drag scroll, between the bounds, with the store's paddings for a store item list (as
		// MenuTileSystemBehaviour.SetPosition places one).
		static void Scroll(GameObject container, GameObject leftBound, GameObject rightBound, bool isStore)
		{
			TileSystemScrollBehaviour scroll = container.AddComponent<TileSystemScrollBehaviour>();
			scroll.leftBound = leftBound;
			scroll.rightBound = rightBound;
			scroll.isStore = isStore;
		}

		// A tab: its sprite, button and the animation it plays when it turns active, with the selected
		// sprite and the label the tab rescales.
		static void TalismanTab(string name, GameObject parent, TalismanTabButtonBehaviour.TYPE type, string label, float x)
		{
			GameObject go = Make.Obj(name, parent, x, 600, -10);
			Make.Button(go, "hhTabButtonInactive01", 300, 120, null, null);
			Make.Anim(go, Make.Clip("TabSelectAnimation", 0.25f));
			go.AddComponent<AnimatableSprite>();
			Make.Sprite("SelectedSprite", go, "hhTabSelected01", 0, 0, -1).gameObject.AddComponent<AnimatableSprite>();
			Make.Text("label", go, label, 0, 0, -2).gameObject.AddComponent<AnimatableText>();
			go.AddComponent<TalismanTabButtonBehaviour>().myType = type;
		}

		// The icon that flashes its overlay when a talisman (or a creature pack) is picked.
		static void SelectedItemIcon(string name, GameObject parent, SelectedItemIconBehaviour.TYPE type, float x)
		{
			GameObject go = Make.Sprite(name, parent, name, x, 600, -10).gameObject;
			GameObject overlay = Make.Sprite("SelectedOverlay", go, "SelectedOverlay", 0, 0, -1).gameObject;
			Make.Anim(overlay, Make.Clip("SelectedOverlayAnimation", 0.3f));
			go.AddComponent<SelectedItemIconBehaviour>().myType = type;
		}

		// The popup for buying more of the picked talisman: quantity up and down, total price, buy
		// or cancel, or the back key (as Cancel). While it is open a dimmed backdrop over the screen
		// keeps taps from the screen behind it (whose lists stop scrolling meanwhile). It wakes with
		// the scene, before the screen's OnEnable hides it, so that it hears SELECT from the screen's
		// first pick on.
		static void BuildPurchaseConfirmation(GameObject middle)
		{
			GameObject popup = Make.Sprite("PurchaseConfirmation", middle, "PopupBackdrop", 0, 0, -100).gameObject;
			Make.Box(popup, 1400, 900);
			Make.Blocker(popup, 0, 1);
			Make.BackKey(popup, popup, "noPurchase");
			Make.Text("txtName", popup, "", 0, 250, -1);
			GameObject qty = Make.Sprite("TalismanQtyIcon", popup, "TalismanQtyIcon", 0, 60, -1).gameObject;
			Make.Text("txtQty", qty, "", 0, 0, -1);
			Make.Button("btnUp", qty, "btnUp", 120, 120, popup, "IncreaseQty", 200, 0, -1);
			Make.Button("btnDown", qty, "btnDown", 120, 120, popup, "DecreaseQty", -200, 0, -1);
			Make.Text("txtPrice", popup, "", 0, -120, -1);
			Make.Button("btnBuy", popup, "btnBuy", 300, 120, popup, "yesPurchase", -250, -300, -1);
			Make.Button("btnCancel", popup, "btnCancel", 300, 120, popup, "noPurchase", 250, -300, -1);
			popup.AddComponent<TalismanConfirmScreenBehaviour>();
			EngineHost.LoadFirst(popup);
		}

		// The brushes the screen paints with: the talisman card, the creature pack tile and the two
		// background patterns.
		static void RegisterTalismanChooseAssets()
		{
			RegisterBrush("TileBrushes/TalismanSelectButton", TalismanCard());
			RegisterBrush("TileBrushes/CreaturePackSelectButton", CreaturePackTile());
			EngineHost.RegisterAsset("TileBrushes/TCScreenPatternOne", Make.SpriteBrush("TCScreenPatternOne"));
			EngineHost.RegisterAsset("TileBrushes/TCScreenPatternTwo", Make.SpriteBrush("TCScreenPatternTwo"));
		}

		static void RegisterBrush(string path, GameObject prefab)
		{
			EngineHost.RegisterAsset(path, Make.TileBrush(prefab.name, prefab));
		}

		// A talisman card (TalismanIconBehaviour): tapped, it picks its talisman or unlocks it; its
		// store button opens the store on the talisman; its price label is what the confirm popup
		// charges for one. The lists are turned half round about y, so the parts in front of a
		// tile have a positive local z, and its collider sits in front of the list's own.
		static GameObject TalismanCard()
		{
			GameObject card = EngineHost.CreatePrefab("TalismanSelectButton");
			card.tag = MenuTileSystemBehaviour.TILESYSTEM_ICON_TAG;
			tk2dSprite backdrop = Make.Sprite(card, "TalismanCardBackdrop");
			Make.Button(card, "TalismanCardBackdrop", TalismanTileWidth - 40, TalismanTileHeight - 20, null, null);
			card.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
			GameObject overlay = Make.Sprite("SelectedOverlay", card, "TalismanSelectedOverlay", 0, 0, 1).gameObject;
			Make.Anim(overlay, Make.Clip("TalismanSelectedAnimation", 0.3f));
			GameObject selected = Make.Sprite("SelectedDisplay", card, "TalismanSelected", 0, 0, 2).gameObject;
			Make.Button("btnStore", card, "btnTalismanStore", 120, 60, card, "handleStoreButton", 200, -90, 8);
			Make.Text("txtPrice", card, StoreBehaviour.MIN_TALISMAN_COST.ToString(), 200, -40, 3);

			TalismanIconBehaviour icon = card.AddComponent<TalismanIconBehaviour>();
			icon.talName = icon.talDesc = "";
			icon.talTier1Name = icon.talTier1Desc = "";
			icon.talTier2Name = icon.talTier2Desc = "";
			icon.talTier3Name = icon.talTier3Desc = "";
			icon.selectedDisplay = selected;
			icon.talismanBackDrop = backdrop;
			icon.talismanIcon = Make.Sprite("Icon", card, "TalismanIcon", -200, 0, 3);
			icon.talismanHighlight = Make.Sprite("Highlight", card, "TalismanCardHighlight", 0, 0, 1);
			icon.talismanShade = Make.Sprite("Shade", card, "TalismanCardShade", 0, 0, 1);
			icon.txtName = Make.Text("txtName", card, "", 0, 100, 3);
			icon.txtDescription = Make.Text("txtDescription", card, "", 0, 60, 3);
			icon.txtQty = Make.Text("txtQty", card, "", -200, -90, 3);
			icon.txtTier1Name = Make.Text("txtTier1Name", card, "", 0, 20, 3);
			icon.txtTier1Desc = Make.Text("txtTier1Desc", card, "", 0, 0, 3);
			icon.txtTier2Name = Make.Text("txtTier2Name", card, "", 0, -20, 3);
			icon.txtTier2Desc = Make.Text("txtTier2Desc", card, "", 0, -40, 3);
			icon.txtTier3Name = Make.Text("txtTier3Name", card, "", 0, -60, 3);
			icon.txtTier3Desc = Make.Text("txtTier3Desc", card, "", 0, -80, 3);
			icon.lockedText = Make.Text("LockedText", card, "LOCKED", 0, 20, 4).gameObject;
			icon.unlockButton = Make.Sprite("UnlockButton", card, "btnUnlock", 0, -60, 4).gameObject;
			return card;
		}

		// A creature pack tile: the store item it is painted for (StoreItemBehaviour: icon, name,
		// price) and its pack (CreaturePackIconBehaviour): tapped, it picks the pack.
		static GameObject CreaturePackTile()
		{
			GameObject tile = EngineHost.CreatePrefab("CreaturePackSelectButton");
			tile.tag = MenuTileSystemBehaviour.TILESYSTEM_ICON_TAG;
			Make.Button(tile, "CreaturePackTile", CreatureTileWidth - 40, CreatureTileHeight - 40, null, null);
			tile.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
			Make.Text("ItemName", tile, "", 0, 200, 1);
			Make.Text("ItemPrice", tile, "", 0, 160, 1);
			Make.Text("txtName", tile, "", 0, -120, 1);
			Make.Text("txtPrice", tile, "", 0, -160, 1);
			Make.Text("txtDescription", tile, "", 0, -200, 1);
			GameObject overlay = Make.Sprite("SelectedOverlay", tile, "CreaturePackSelectedOverlay", 0, 0, 2).gameObject;
			Make.Anim(overlay, Make.Clip("CreaturePackSelectedAnimation", 0.3f));
			Make.Sprite("PackSelected", tile, "CreaturePackSelected", 0, 0, 3);
			tile.AddComponent<StoreItemBehaviour>();
			tile.AddComponent<CreaturePackIconBehaviour>();
			return tile;
		}
	}
}
