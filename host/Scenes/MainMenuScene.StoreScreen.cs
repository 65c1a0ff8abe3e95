using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The menu's store screen (`Store`: StoreScreenBehaviour), shown in place of the menu screen by
	// CHANGE_SCREEN STORE (the menu's STORE button, the talisman choose screen's Store). Like the
	// talisman choose screen its root sits at the world origin with anchors of its own, so the scroll
	// bounds' local x is a world x. Under MiddleCenterAnchor: the tab bar (TabBarBehaviour) with a tab
	// a page down the left side, the four pages (StorePagesBehaviour), each a scrolling list of the
	// page's items (StoreItemTileContainer: MenuTileSystemBehaviour over TextAssets/StoreItemList,
	// TileSystemScrollBehaviour), the frame behind them (StoreTileBehaviour), the popup a tapped item
	// opens (SelectedItemPopup: StoreItemPopupBehaviour, whose purchase opens the store overlay on
	// the item's page), and Back (the button and the back key).
	public static partial class MainMenuScene
	{
		const float StoreTileWidth = 450;
		const float StoreTileHeight = 540;

		static void BuildStoreScreen()
		{
			RegisterBrush("TileBrushes/StoreItemSelectButton", StoreItemTile());

			GameObject leftBound, rightBound;
			ScrollEdges(Store, Shared.ResolutionWidth, out leftBound, out rightBound);

			GameObject middle = Shared.Anchor("MiddleCenterAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, Store);
			Make.Sprite("Backdrop", middle, "StoreScreenBackdrop", 0, 0, 40);
			StoreTileBehaviour frame = Make.Obj("Frame", middle, -3 * 550, 825 / 2f, 30).AddComponent<StoreTileBehaviour>();
			frame.left = Make.SpriteBrush("StoreFrameLeft");
			frame.middle = Make.SpriteBrush("StoreFrameMiddle");
			frame.right = Make.SpriteBrush("StoreFrameRight");

			// The popup wakes with the scene, before the screen's OnEnable hides it, so that it
			// hears SELECT_ITEM from the first tap on an item.
			GameObject popup = Make.Sprite("SelectedItemPopup", middle, "StoreItemPopup", 0, 0, -100).gameObject;
			Make.Box(popup, 1400, 900);
			Make.Text("txtDesc", popup, "", 0, -150, -1);
			Make.Button("btnClose", popup, "btnClose", 100, 100, null, null, 640, 390, -1);
			Make.Text("Label", Make.Button("btnPurchase", popup, "btnBuy", 320, 120, null, null, 0, -330, -1).gameObject, "BUY", 0, 0, -1);
			StoreItemParts(Make.Obj("StoreItem", popup, 0, 150, -1));
			popup.AddComponent<StoreItemPopupBehaviour>();
			EngineHost.LoadFirst(popup);

			string[] tabs = { "TALISMANS", "BOO BUCKS", "CREATURES", "HOTELS" };
			MenuTileSystemBehaviour.STORE_PAGE[] lists = { MenuTileSystemBehaviour.STORE_PAGE.TALISMAN, MenuTileSystemBehaviour.STORE_PAGE.BOO_BUCKS, MenuTileSystemBehaviour.STORE_PAGE.CREATURES, MenuTileSystemBehaviour.STORE_PAGE.HOTELS };
			GameObject bar = Make.Obj("TabBar", middle, -800, 0, -10);
			TabBarBehaviour tabBar = bar.AddComponent<TabBarBehaviour>();
			tabBar.tabs = new TabButtonBehaviour[tabs.Length];
			tabBar.screens = new GameObject[tabs.Length];
			for(int i = 0; i < tabs.Length; i++)
			{
				GameObject tab = Make.Button("Tab" + (i + 1), bar, "StoreTab", 300, 120, null, null, 0, 450 - 150 * i, 0).gameObject;
				Make.Sprite("TabBG_selected", tab, "StoreTabSelected", 0, 0, -1);
				Make.Text("Label", tab, tabs[i], 0, 0, -2);
				tabBar.tabs[i] = tab.AddComponent<TabButtonBehaviour>();
				tabBar.screens[i] = StorePage(middle, (StorePagesBehaviour.TYPE)i, lists[i], leftBound, rightBound);
			}

			Make.Button("btnBack", middle, "btnBack", 200, 120, Store, "Back", -850, -600, -10);
			Store.AddComponent<StoreScreenBehaviour>();
			Make.BackKey(Store, Store, "Back");
		}

		// A page: its list of items, built when the page first shows (the list's Start, then the
		// page's, which finds it by name and places it right of the tabs).
		static GameObject StorePage(GameObject parent, StorePagesBehaviour.TYPE type, MenuTileSystemBehaviour.STORE_PAGE list, GameObject leftBound, GameObject rightBound)
		{
			GameObject page = Make.Obj(type + "Page", parent);
			GameObject container = TileContainer("StoreItemTileContainer", page);
			MenuTileSystemBehaviour tiles = container.AddComponent<MenuTileSystemBehaviour>();
			tiles.MyType = MenuTileSystemBehaviour.TYPE.STORE_ITEMS;
			tiles.MyStorePage = list;
			tiles.MyBrush = (Brush)Resources.Load("TileBrushes/StoreItemSelectButton", typeof(Brush));
			tiles.MyJsonData = (TextAsset)Resources.Load(StoreModel.STORE_ITEMS_PATH, typeof(TextAsset));
			tiles.TileWidth = StoreTileWidth;
			tiles.TileHeight = StoreTileHeight;
			tiles.TileDepth = 1;
			Scroll(container, leftBound, rightBound, true);
			page.AddComponent<StorePagesBehaviour>()._myType = type;
			return page;
		}

		// An item tile: tapped, it selects its item (SelectThisItem), which opens the popup.
		static GameObject StoreItemTile()
		{
			GameObject tile = EngineHost.CreatePrefab("StoreItemSelectButton");
			tile.tag = MenuTileSystemBehaviour.TILESYSTEM_ICON_TAG;
			Make.Button(tile, "StoreItemTile", StoreTileWidth - 40, StoreTileHeight - 40, tile, "SelectThisItem");
			tile.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
			StoreItemParts(tile);
			return tile;
		}

		// What StoreItemBehaviour shows: its sprite (the item's spriteId), name and price.
		static void StoreItemParts(GameObject go)
		{
			if(go.GetComponent<tk2dSprite>() == null)
			{
				Make.Sprite(go, "StoreItem");
			}
			Make.Text("ItemName", go, "", 0, 200, 1);
			Make.Text("ItemPrice", go, "", 0, -200, 1);
			go.AddComponent<StoreItemBehaviour>();
		}
	}
}
