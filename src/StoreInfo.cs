using UnityEngine;

/// <summary>
/// One item of the store (JSONAssets/StoreItems). id is the billing product id; type is the store it
/// belongs to (StoreBehaviour.BOOBUCKS, TALISMAN, BUNDLE...); subtype the Talisman.TYPE name of the
/// talisman it holds; name and description are string keys; prefab is the Resources path of its
/// picture, made into prefabGO while the store shows it. Real-money items take price and currency
/// from the billing service; Boo Bucks items have currency "Token" and cost boobucks. An item gives
/// boobucksAmount Boo Bucks and talismanAmount talismans, -1 for none. savings is a percentage.
/// </summary>
public class StoreInfo
{
	public string id;
	public string type;
	public string subtype;
	public string name;
	public string description;
	public string prefab;
	public string price;
	public string currency;
	public float boobucks;
	public int boobucksAmount = -1;
	public int talismanAmount = -1;
	public float savings;
	public GameObject prefabGO;
}
