using System.Collections.Generic;

/// <summary>
/// Every store item (JSONAssets/StoreItems). A store is the items of one type; opened for a
/// talisman, its items hold that talisman, which is kept as subTypeSelected for the purchase.
/// </summary>
public class StoreVO
{
	public List<StoreInfo> storeInfo;
	public string subTypeSelected;

	/// <summary>
	/// Turns each item's id into its billing product id, which is all lower case.
	/// </summary>
	public void ChangeIds()
	{
		foreach(StoreInfo item in storeInfo)
		{
			item.id = item.id.ToLower();
		}
	}

	public List<StoreInfo> GetStore(string type)
	{
		return storeInfo.FindAll(item => item.type == type);
	}

	public List<StoreInfo> GetStore(string type, string subtype)
	{
		subTypeSelected = subtype;
		List<StoreInfo> store = GetStore(type);
		foreach(StoreInfo item in store)
		{
			item.subtype = subtype;
		}
		return store;
	}
}
