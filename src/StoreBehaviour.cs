/*
 * Runs the store screen through Messenger events. A STORE_OPEN message loads a list of StoreInfo
 * items from the player profile and pauses the Game scene. It then either waits for the purchase
 * manager's product list or shows the items at once. Bundle-type lists are shown one item at a
 * time on the bundleStore panel, with next and previous cycling; every other type is laid out as a
 * row of painted tiles under singleStore. Purchases go to the real-money purchase manager, with a
 * progress popup fed by PURCHASE_PROGRESS messages, or are paid from the profile's money. The open
 * flag, the store list and itemIndex link these steps, and CloseStore tears down whatever the last
 * open built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rotorz.Tile;

public class StoreBehaviour : MonoBehaviour 
{
    /// <summary>
    /// Shown on open and hidden on close; its renderer doubles as a waiting backdrop, turned on
    /// while real-money products are pending and off once items are shown or loading fails.
    /// </summary>
    public GameObject container;
    public GameObject storeBoarder;
    public GameObject singleStore;
    public StoreTypeBehaviour bundleStore;
    public GameObject timeOut;
    public GameObject outOfBoobucks;
    public GameObject disableAds;
    public GameObject progess;
    public tk2dTextMesh progressText;
    public tk2dTextMesh connectionFailed;
    public GameObject progressClose;
    public GameObject progressButton;

    public Brush middle;
    public Brush right;
    public Brush left;


    /// <summary>
    /// Compared against StoreInfo.type; the six bundle strings decide, wherever the type is
    /// checked, whether a list uses the one-at-a-time bundle panel or the tile row.
    /// </summary>
    public static string BOOBUCKS = "BOOBUCKS";
    public static string TALISMAN = "TALISMAN";
    public static string BUNDLE = "BUNDLE";
    public static string GAME_BUNDLE = "GAME_BUNDLE";
    public static string INTRO_BUNDLE = "INTRO_BUNDLE";
    public static string BOOSTER_BUNDLE_1 = "BOOSTER_BUNDLE_1";
    public static string BOOSTER_BUNDLE_2 = "BOOSTER_BUNDLE_2";
    public static string BOOSTER_BUNDLE_3 = "BOOSTER_BUNDLE_3";
    public static string DISABLE_ADS = "DISABLE_ADS";

    public static int MIN_TALISMAN_COST = 2500;
    /// <summary>
    /// Static flag read in PurchaseProgressClose: when true, a successful purchase also broadcasts
    /// SHOW_TALISMAN_PURCHASE after closing. It is reset there and on every money purchase made
    /// through the parameterless PurchaseItem.
    /// </summary>
    public static bool SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;

    /// <summary>
    /// Makes a second STORE_OPEN a no-op and makes StoreLoaded ignore load events that arrive while
    /// the store is closed.
    /// </summary>
    private bool open = false;
    private bool realMoney = false;
    private StoreTypeBehaviour _selectedStore;

    /// <summary>
    /// Position of the shown item in store; it is reset to 0 on each load and wraps in NextItem and
    /// PreviousItem.
    /// </summary>
    private int itemIndex = 0;

    private float savings = 0;

    private List<StoreInfo> store = null;

	// ---------------------------------------------
	// Awake:
	// ---------------------------------------------
	void Awake () 
    {
        // Hides the container at startup. Store is still null here, so nothing is torn down, but
        // STORE_CLOSED is still broadcast.
        CloseStore();
	}

    /// <summary>
    /// Every AddListener here has a matching RemoveListener in OnDisable, so a disabled store stops
    /// receiving these events; keep the two lists paired.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("STORE_ITEMS_LOADED", StoreLoaded);
        Messenger.AddListener("STORE_ITEMS_NOT_LOADED", StoreNotLoaded);

        // Carries the store type, whether prices are real money, and an optional subtype.
        Messenger<string, bool, string>.AddListener("STORE_OPEN", OpenStore);
        // StoreItemsBehaviour.Purchase broadcasts this with its item, and it lands in the
        // StoreInfo overload of PurchaseItem.
        Messenger<StoreInfo>.AddListener("STORE_PURCHASE", PurchaseItem);

        Messenger<string>.AddListener("PURCHASE_PROGRESS", PurchaseProgress);
        Messenger.AddListener("PURCHASE_PROGRESS_CLOSE", PurchaseProgressClose);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("STORE_ITEMS_LOADED", StoreLoaded);
        Messenger.RemoveListener("STORE_ITEMS_NOT_LOADED", StoreNotLoaded);

        Messenger<string, bool, string>.RemoveListener("STORE_OPEN", OpenStore);
        Messenger<StoreInfo>.RemoveListener("STORE_PURCHASE", PurchaseItem);

        Messenger<string>.RemoveListener("PURCHASE_PROGRESS", PurchaseProgress);
        Messenger.RemoveListener("PURCHASE_PROGRESS_CLOSE", PurchaseProgressClose);
    }

	// ---------------------------------------------
	// Open Store: 
	// ---------------------------------------------
    public void OpenStore(string type, bool _realMoney, string subtype)
    {
        // Ignoring a reopen keeps the current list and its prefabs from being replaced before
        // CloseStore can destroy them.
        if (open == true) {
            return;
        }

        open = true;

        if (Application.loadedLevelName == "Game")
        {
            // Pauses the game scene; CloseStore restores the time scale only once the game has
            // started.
            Time.timeScale = 0;
        }

        // An empty subtype asks for the whole type; otherwise the list is narrowed by subtype.
        if (subtype == string.Empty)
        {
            store = PlayerProfileModel.Instance.storeItems.GetStore(type);
        }
        else
        {
            store = PlayerProfileModel.Instance.storeItems.GetStore(type, subtype);
        }

        container.SetActive(true);
        storeBoarder.SetActive(true);

        realMoney = _realMoney;

        // For real money without product data, this shows the backdrop and returns. Either
        // STORE_ITEMS_LOADED later calls StoreLoaded, or STORE_ITEMS_NOT_LOADED shows the failure
        // panel.
        if (PurchaseManager.Instance.productsReveived == false && realMoney == true)
        {
            container.renderer.enabled = true;
            timeOut.SetActive(false);
            return;
        }

        StoreLoaded();
    }

	// ---------------------------------------------
	// Close Store:
	// ---------------------------------------------
    public void CloseStore()
    {
        // Broadcast on every call, including the one from Awake before any store was opened.
        Messenger.Broadcast("STORE_CLOSED", MessengerMode.DONT_REQUIRE_LISTENER);

        if (Application.loadedLevelName == "Game" && GameModel.Instance.gameStarted) {
            Time.timeScale = 1;
        }

        // Store is null until the first open. The teardown path follows the type of the item at
        // itemIndex: bundle lists destroy each item's prefabGO, and other lists destroy the tile
        // system that holds their prefabs.
        if (store != null)
        {
            if (store[itemIndex].type == BUNDLE || store[itemIndex].type == GAME_BUNDLE || store[itemIndex].type == INTRO_BUNDLE || store[itemIndex].type == BOOSTER_BUNDLE_1 || store[itemIndex].type == BOOSTER_BUNDLE_2 || store[itemIndex].type == BOOSTER_BUNDLE_3)
            {
                for (int ii = 0; ii < store.Count; ii++)
                {
                    Destroy(store[ii].prefabGO);
                }
            }
            else
            {
                DestroyStoreTileSystems();

                // Undoes the disable-ads button that StoreLoaded shows only for BOOBUCKS lists.
                if (store[0].type == BOOBUCKS)
                {
                    disableAds.SetActive(false);
                }
            }

            
        }

        container.SetActive(false);
        open = false;
    }

    /// <summary>
    /// Removes the generated tile chunk and the TileSystem component, then destroys every child of
    /// singleStore, so the next tile layout starts from an empty object.
    /// </summary>
    private void DestroyStoreTileSystems()
    {
        if (singleStore.GetComponent<TileSystem>() != null)
        {
            Destroy(singleStore.GetComponent<TileSystem>().Chunks[0].gameObject);
            Destroy(singleStore.GetComponent<TileSystem>());
        }
        

        foreach (Transform child in singleStore.transform) {
            Destroy(child.gameObject);
        }
    }

	// ---------------------------------------------
	// Store Loaded:
	// ---------------------------------------------
    void StoreLoaded()
    {
        // Load events can come from the purchase manager at any time; they are ignored unless a
        // store is open.
        if (open == false) {
            return;
        }

        container.renderer.enabled = false;
        timeOut.SetActive(false);

        
        // Copies each matching Google product's price onto the store item by id. The first
        // character becomes the currency and the rest the amount, so "$4.99" gives currency "$"
        // and price "4.99". Items with no matching product keep whatever price they had.
        if (realMoney)
        {
            foreach (StoreInfo item in store)
            {
                foreach (GoogleSkuInfo googleItem in PurchaseManager.Instance.products)
                {
                    if (item.id == googleItem.productId)
                    {
                        item.price = googleItem.price.Substring(1);
                        item.currency = googleItem.price.Substring(0, 1);
                    }
                }
            }
        }

        // The first item's type decides the layout for the whole list.
        itemIndex = 0;
        if (store[itemIndex].type == BUNDLE || store[itemIndex].type == GAME_BUNDLE || store[itemIndex].type == INTRO_BUNDLE || store[itemIndex].type == BOOSTER_BUNDLE_1 || store[itemIndex].type == BOOSTER_BUNDLE_2 || store[itemIndex].type == BOOSTER_BUNDLE_3)
        {
            _selectedStore = bundleStore;

            // Instantiates every bundle prefab up front; StoreTypeBehaviour.ChangeItem then shows
            // one at a time and hides the previous one.
            LoadStorePrefabs();

            bundleStore.gameObject.SetActive(true);
            singleStore.gameObject.SetActive(false);
            storeBoarder.SetActive(true);

            ChangeItem();
        }
        else
        {
            // The tile row is built through a zero-delay Invoke rather than by a direct call.
            Invoke("LoadStoreTilePrefabs", 0);
            singleStore.gameObject.SetActive(true);
            bundleStore.gameObject.SetActive(false);
            // The disable-ads offer appears only on the BOOBUCKS list and only while ads are still
            // enabled.
            if (store[0].type == BOOBUCKS && !PlayerProfileModel.Instance.adsDisabled)
            {
                disableAds.SetActive(true);
            }

                storeBoarder.SetActive(false);
        }

    }

    /// <summary>
    /// Loads each item's prefab from Resources by its path and keeps it on StoreInfo.prefabGO so
    /// CloseStore can destroy it. Each TalismanIcon inside is set to the item's subtype.
    /// </summary>
    private void LoadStorePrefabs()
    {
        for (int ii = 0; ii < store.Count; ii++)
        {

            // Instantiate Prefabs
            store[ii].prefabGO = GameObject.Instantiate(Resources.Load(store[ii].prefab)) as GameObject;
            TalismanIcon[] talismanGO = store[ii].prefabGO.GetComponentsInChildren<TalismanIcon>();
            foreach (TalismanIcon tiGO in talismanGO)

            {
                tiGO.SetTalisman(store[ii].subtype);
            }
        }
    }

    /// <summary>
    /// Builds a row of store.Count + 2 tiles: a left cap at 0, one middle tile per item at 1 to
    /// Count, and a right cap at Count + 1. For example, 3 items give 5 tiles, with the right cap
    /// at 4.
    /// </summary>
    private void LoadStoreTilePrefabs()
    {
        DestroyStoreTileSystems();

        // Containers
        TileSystem storeItemTileSystem = singleStore.AddComponent<TileSystem>();

        storeItemTileSystem.CreateSystem(450, 0, 0, 1, store.Count + 2, 30, 30);
        left.Paint(storeItemTileSystem, 0, 0);
        storeItemTileSystem.Chunks[0].tiles[0].gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);

        
        for (int ii = 0; ii < store.Count; ii++)
        {
            middle.Paint(storeItemTileSystem, 0, ii + 1);
            
            // Instantiate Prefabs
            store[ii].prefabGO = GameObject.Instantiate(Resources.Load(store[ii].prefab)) as GameObject;
            // Each item prefab hangs under its own middle tile, 75 units up, with unit scale.
            store[ii].prefabGO.transform.parent = storeItemTileSystem.Chunks[0].tiles[ii + 1].gameObject.transform;
            store[ii].prefabGO.transform.localPosition = new Vector3(0, 75, 0);
            store[ii].prefabGO.transform.localRotation = new Quaternion(0, 0, 0, 0);
            store[ii].prefabGO.transform.localScale = new Vector3(1, 1, 1);

            storeItemTileSystem.Chunks[0].tiles[ii+1].gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);

            // Hands the item to the StorePurchaseButton on the tile's PurchaseButton child.
            storeItemTileSystem.Chunks[0].tiles[ii+1].gameObject.transform.FindChild("PurchaseButton").GetComponent<StorePurchaseButton>().item = store[ii];
            TalismanIcon[] talismanGO = store[ii].prefabGO.GetComponentsInChildren<TalismanIcon>();
            foreach (TalismanIcon tiGO in talismanGO)
            {
                tiGO.SetTalisman(store[ii].subtype);
            }
        }

        right.Paint(storeItemTileSystem, 0, store.Count+1);
        storeItemTileSystem.Chunks[0].tiles[store.Count + 1].gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);


        // Centres the row at 450 units per tile. With 3 items that is 5 tiles and x = -(2250)/2 =
        // -1125; with 4 items it is 6 tiles and x = -1350, and y is 100 in both cases.
        storeItemTileSystem.Chunks[0].transform.localPosition = new Vector3(-(450 * (store.Count + 2)) / 2, 100, 0);
    }

	// ---------------------------------------------
	// Store Not Loaded:
	// ---------------------------------------------
    void StoreNotLoaded()
    {
        // Only real-money stores show the failure panel; [REPLACE] in the localized text becomes
        // "Google Play Store", and the text is upper-cased.
        if (realMoney == false) {
            return;
        }

        container.renderer.enabled = false;
        timeOut.SetActive(true);
        connectionFailed.text = Strings.Instance.GetString("PURCHASE_CONNECT_FAILED").Replace("[REPLACE]", "Google Play Store").ToUpper();
        connectionFailed.Commit();
    }

	// ---------------------------------------------
	// Purchase Item:
	// ---------------------------------------------
    void PurchaseItem()
    {
        // Acts on the item at itemIndex. In money mode the cost is cast to int and must not exceed
        // the balance. The subtype is parsed as a Talisman.TYPE name, and Enum.Parse throws on a
        // name it does not know.
        if (realMoney) {
            StartPurchaseProgress();
            PurchaseManager.Instance.Purchase(store[itemIndex].id);
        } else {
            if (PlayerProfileModel.Instance.money >= (int)store[itemIndex].boobucks)
            {
                SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;

                PlayerProfileModel.Instance.AddTalismanToInventory(((int)Enum.Parse(typeof(Talisman.TYPE), store[itemIndex].subtype)), store[itemIndex].talismanAmount);
                PlayerProfileModel.Instance.money -= (int)store[itemIndex].boobucks;

                FlurryAnalyticsManager.Instance.BooBucksPurchase(store[itemIndex].name);

                // Calls Purchase on each StoreItemsBehaviour of the panel; those marked isTalisman
                // broadcast STORE_PURCHASE, which the StoreInfo overload below handles.
                _selectedStore.PurchaseItem();

                SoundEffectManager.Instance.playSoundByName("scaremeter_buy-out_cash_register");

                CloseStore();
            } else {
                ShowWarning();
            }
        }
    }
    /// <summary>
    /// Same flow as the parameterless version, but for the item passed in, and it leaves the
    /// talisman flag and _selectedStore untouched.
    /// </summary>
    void PurchaseItem(StoreInfo item)
    {
        if (realMoney)
        {
            StartPurchaseProgress();
            PurchaseManager.Instance.Purchase(item.id);
        }
        else
        {
            if (PlayerProfileModel.Instance.money >= (int)item.boobucks)
            {
                

                PlayerProfileModel.Instance.AddTalismanToInventory(((int)Enum.Parse(typeof(Talisman.TYPE), item.subtype)), item.talismanAmount);
                PlayerProfileModel.Instance.money -= (int)item.boobucks;

                FlurryAnalyticsManager.Instance.BooBucksPurchase(item.name);

                SoundEffectManager.Instance.playSoundByName("scaremeter_buy-out_cash_register");

                CloseStore();
            }
            else
            {
                ShowWarning();
            }
        }
    }

    /// <summary>
    /// Shows the popup in its processing state, with close and button hidden until a
    /// PURCHASE_PROGRESS status arrives.
    /// </summary>
    void StartPurchaseProgress()
    {
        progess.SetActive(true);
        progressClose.SetActive(false);
        progressButton.SetActive(false);
        progressText.text = Strings.Instance.GetString("PUCHASE_PROCESSING").ToUpper();
        progressText.Commit();
    }

    private string _status;

    void PurchaseProgress(string status)
    {
        // Kept so PurchaseProgressClose can tell whether the status was success.
        _status = status;
        progressClose.SetActive(true);
        progressButton.SetActive(true);
        progressText.text = status;
        progressText.Commit();
    }

    void PurchaseProgressClose()
    {
        UISoundManager.PlayButtonClick();

        progess.SetActive(false);


        // Compares case-insensitively with the localized PURCHASE_SUCCESS text; any other status
        // only hides the popup and leaves the store open.
        if (_status.ToLower() == Strings.Instance.GetString("PURCHASE_SUCCESS").ToLower())
        {
            if (!StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS)
            {
                CloseStore();
            }
            else
            {
                // The flag is cleared before closing, so the talisman prompt is broadcast once.
                StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;
                CloseStore();
                Messenger.Broadcast("SHOW_TALISMAN_PURCHASE", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

	// ---------------------------------------------
	// Open Warning: ( Booboucks )
	// ---------------------------------------------
    public void ShowWarning()
    {
        outOfBoobucks.SetActive(true);
    }
	
	// ---------------------------------------------
	// Close Warning: ( Booboucks )
	// ---------------------------------------------
    public void CloseWarning()
    {
        outOfBoobucks.SetActive(false);
    }
	
	// ---------------------------------------------
	// Show Booboucks: ( Booboucks )
	// ---------------------------------------------
    public void ShowBoobucks()
    {
        CloseStore();
        // Closing first matters, because OpenStore returns early while open; the BOOBUCKS list is
        // then opened with real money and no subtype.
        OpenStore(BOOBUCKS, true, string.Empty);
        CloseWarning();
    }

    private void NextItem()
    {
        itemIndex++;
        // Wraps forward: with 3 items, index 2 goes to 3 and then back to 0.
        if (itemIndex >= store.Count)
        {
            itemIndex = 0;
        }
        ChangeItem();
    }

    private void PreviousItem()
    {
        itemIndex--;
        // Wraps backward: with 3 items, index 0 goes to -1 and then to 2.
        if (itemIndex < 0)
        {
            itemIndex = store.Count - 1;
        }
        ChangeItem();
    }


    /// <summary>
    /// Shows the panel that matches the current item's type, then passes the item, the price mode
    /// and the arrow visibility to _selectedStore.
    /// </summary>
    private void ChangeItem()
    {
        if (store[itemIndex].type == BUNDLE || store[itemIndex].type == GAME_BUNDLE || store[itemIndex].type == INTRO_BUNDLE || store[itemIndex].type == BOOSTER_BUNDLE_1 || store[itemIndex].type == BOOSTER_BUNDLE_2 || store[itemIndex].type == BOOSTER_BUNDLE_3)
        {
            _selectedStore = bundleStore;
            bundleStore.gameObject.SetActive(true);
            singleStore.gameObject.SetActive(false);
        }
        else
        {
            singleStore.gameObject.SetActive(true);
            bundleStore.gameObject.SetActive(false);

        }

        bool hasArrows = true;

        // A single-item list hides the arrows, since cycling would land on the same item.
        if (store.Count == 1)
            hasArrows = false;

        _selectedStore.ChangeItem(store[itemIndex], realMoney, hasArrows);

    }
}
