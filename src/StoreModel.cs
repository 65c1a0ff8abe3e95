using UnityEngine;
using JsonFx.Json;

/// <summary>
/// The menu store pages' tiles, read once from the same list the store page's tile grid is given.
/// </summary>
public class StoreModel
{
	public const string STORE_ITEMS_PATH = "TextAssets/StoreItemList";

	private StoreItemsVO _storeItemsVO;

	private static StoreModel instance;
	public static StoreModel Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new StoreModel();
			}
			return instance;
		}
	}

	private StoreModel()
	{
		TextAsset textAsset = AssetLoaderUtil.LoadTextAsset(STORE_ITEMS_PATH);
		_storeItemsVO = (StoreItemsVO)new JsonReader(textAsset.text).Deserialize(typeof(StoreItemsVO));
	}

	public StoreItemsVO storeItemsVO
	{
		get { return _storeItemsVO; }
	}
}
