/*
 * Filters the loaded store tiles by an exact, case-sensitive match on their type string, and finds
 * a creature pack by id among the "characterpacks" tiles, giving null when none matches.
 */
using System.Collections;

/// <summary>
/// The tiles of the menu store pages.
/// </summary>
public class StoreItemsVO
{
	public StoreItemsInfo[] storeItems;

	public ArrayList getStoreItemsByType(string type)
	{
		ArrayList items = new ArrayList();
		foreach(StoreItemsInfo item in storeItems)
		{
			if(item.type == type)
				items.Add(item);
		}
		return items;
	}

	public StoreItemsInfo getCreaturePackById(int id)
	{
		foreach(StoreItemsInfo item in getStoreItemsByType("characterpacks"))
		{
			if(item.id == id)
				return item;
		}
		return null;
	}
}
