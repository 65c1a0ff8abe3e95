/*
 * Shows and buys the first DISABLE_ADS store item, taking its price from a matching store product
 * when one exists.
 */
using UnityEngine;

public class StoreDisableAdsButtonBehaviour : MonoBehaviour {

	public StoreInfo item;

	public tk2dTextMesh cost;

	// Use this for initialization
	void Start () {

		item = PlayerProfileModel.Instance.storeItems.GetStore(StoreBehaviour.DISABLE_ADS)[0];

		foreach (GoogleSkuInfo product in PurchaseManager.Instance.products)
		{
			if(PlayerProfileModel.Instance.storeItems.GetStore(StoreBehaviour.DISABLE_ADS)[0].id == product.productId){
				// The first character of the product price is taken as the currency and the rest
				// as the amount, e.g. "$1.99" gives "$" and "1.99".
				item.price = product.price.Substring(1);
				item.currency =product.price.Substring(0,1);
			}
		}

		cost.text = item.currency + item.price;
		cost.Commit();
	}

	void PurchaseItem() {
		Messenger<StoreInfo>.Broadcast(StoreEvent.STORE_PURCHASE,item,MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
