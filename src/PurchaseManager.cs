/*
 * Handles in-app purchases through the Google Play billing plugin. Creating the instance
 * subscribes to the plugin's events, initializes billing and queries inventory for every store
 * item id in the profile. Purchase results come back as events: success grants the item through
 * CompletePurchase and consumes it, failure reports a localized message, and each path closes the
 * purchase progress display. A failed inventory query unsubscribes everything and drops the
 * singleton so the next Instance access starts over.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseManager{

	static PurchaseManager instance;
	private string PURCHASE_SUCCESS = "PURCHASE_SUCCESS";
	private string PURCHASE_CANCELED = "PURCHASE_CANCELED";
	private string PURCHASE_FAILED = "PURCHASE_FAILED";
	private bool _purchaseSent = false;
	private bool _productsReceived = false;
	private List<GoogleSkuInfo> _products;

	private PurchaseManager()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += productListReceivedEvent;
		GoogleIABManager.queryInventoryFailedEvent += productListRequestFailed;
		
		Initialize();
	}
	
	public void StartIntance(){
	
	}
	
	public static PurchaseManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new PurchaseManager();
			}
			return instance;
		}
	}
	
	void Initialize(){
		string publicIDKey = string.Empty;
		
		publicIDKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		GoogleIAB.init(publicIDKey);
		
		//get list of store product ids
		string[] products = new string[PlayerProfileModel.Instance.storeItems.storeInfo.Count];
		
		// The query array has one slot per store entry, in the same order as storeInfo.
		for(int i = 0; i < PlayerProfileModel.Instance.storeItems.storeInfo.Count; i++){
			products[i] = PlayerProfileModel.Instance.storeItems.storeInfo[i].id;
		}
		
		GoogleIAB.queryInventory(products);
	}
	
	public void Purchase(string id){
		GoogleIAB.purchaseProduct(id);
	}
	
	void purchaseSuccessful(GooglePurchase purchase)
	{
		// Every store entry with the purchased product id is granted and consumed, and consuming
		// lets the same product be bought again; an unknown id grants nothing but still closes the
		// progress display.
		for (int i = 0; i < PlayerProfileModel.Instance.storeItems.storeInfo.Count; i++)
		{	
			if (PlayerProfileModel.Instance.storeItems.storeInfo[i].id == purchase.productId)
			{
				CompletePurchase(PlayerProfileModel.Instance.storeItems.storeInfo[i]);
				GoogleIAB.consumeProduct(purchase.productId);
			}
		}
		
		Messenger.Broadcast("PURCHASE_PROGRESS_CLOSE");
		_purchaseSent = false;
	}
	
	void purchaseCancelled(string error)
	{
		Messenger<string>.Broadcast("PURCHASE_PROGRESS", Strings.Instance.GetString(PURCHASE_CANCELED).ToUpper());
		Messenger.Broadcast("PURCHASE_PROGRESS_CLOSE");
		_purchaseSent = false;
	}
	
	void purchaseFailed(string error)
	{
		Messenger<string>.Broadcast("PURCHASE_PROGRESS", Strings.Instance.GetString(PURCHASE_FAILED).Replace("[REPLACE]", "Google Play Store").ToUpper());
		Messenger.Broadcast("PURCHASE_PROGRESS_CLOSE");
		_purchaseSent = false;
	}
	
	void productListReceivedEvent(List<GooglePurchase> productList, List<GoogleSkuInfo> skus)
	{
		_products = skus;
		_productsReceived = true;
		

		// Purchases already owned at query time are replayed through purchaseSuccessful, so they
		// are granted and consumed before STORE_ITEMS_LOADED goes out.
		if(productList.Count != 0)
		{
			for(int i = 0; i < productList.Count; i++)
			{
				purchaseSuccessful(productList[i]);
			}
		}
		Messenger.Broadcast("STORE_ITEMS_LOADED");
	}
	
	void productListRequestFailed(string error)
	{
		Messenger.Broadcast("STORE_ITEMS_NOT_LOADED");
		GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent -= productListReceivedEvent;
		GoogleIABManager.queryInventoryFailedEvent -= productListRequestFailed;
		// Clearing the static reference means the next Instance access builds a new manager, which
		// subscribes again and repeats the query.
		instance = null;
	}
	
	private void CheckUnconsumedProducts()
	{
		
	}
	
	public bool productsReveived{
		get{
			return _productsReceived;
		}
		set{
			_productsReceived = value;
		}
	}
	
	public List<GoogleSkuInfo> products{
		get{
			return _products;
		}
		set{
			_products = value;
		}
	}
	
	/// <summary>
	/// Amounts of -1 mark a store entry that contains no boobucks or no talismans. The talisman
	/// subtype is the name stored in subTypeSelected, parsed into Talisman.TYPE and passed as its
	/// integer value.
	/// </summary>
	private void CompletePurchase(StoreInfo storeInfo)
	{
		string talismanType = string.Empty;
		//add boobucks if the purchase includes them
		if (storeInfo.boobucksAmount != -1)
		{
			PlayerProfileModel.Instance.money += storeInfo.boobucksAmount;
		}

		if(storeInfo.talismanAmount != -1 && PlayerProfileModel.Instance.storeItems.subTypeSelected == PlayerProfileModel.Instance.storeItems.subTypeSelected){
			PlayerProfileModel.Instance.AddTalismanToInventory((int)System.Enum.Parse(typeof(Talisman.TYPE), PlayerProfileModel.Instance.storeItems.subTypeSelected), storeInfo.talismanAmount);
			talismanType = PlayerProfileModel.Instance.storeItems.subTypeSelected;
		}

		// A game bundle sets scarePower to the level3Threshold of the player's selected talisman.
		if(storeInfo.type == StoreBehaviour.GAME_BUNDLE){
			GameModel.Instance.scarePower = PlayerProfileModel.Instance.talismans.talismans[PlayerProfileModel.Instance.selectedTalisman].level3Threshold;
		}

		if(storeInfo.type == StoreBehaviour.DISABLE_ADS){
			PlayerProfileModel.Instance.adsDisabled = true;
			Offers.deactivateOffersUI(); 
			Debug.Log("ADS ARE NOW DISBABLED");
		}
		
		//sound effects
		SoundEffectManager.Instance.playSoundByName("scaremeter_buy-out_cash_register");
		
		//clear session data for bundles
		BundleManager.Instance.ClearSessions();
		
		//save locally
		PlayerProfileModel.Instance.SaveToPlayerPrefs();
		
		//flurry analytics
		if(talismanType == string.Empty){
			// Talisman purchases are logged as the id plus "_" plus the subtype name; all others
			// log the bare id.
			FlurryAnalyticsManager.Instance.CashPurchase(storeInfo.id);
		}else{
			FlurryAnalyticsManager.Instance.CashPurchase(storeInfo.id + "_" + talismanType);
		}
		
		Messenger<string>.Broadcast("PURCHASE_PROGRESS", Strings.Instance.GetString(PURCHASE_SUCCESS).ToUpper());
	}
}
