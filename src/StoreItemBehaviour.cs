/*
 * Shows one store item's name and price on child text meshes, sets its sprite, and broadcasts
 * SELECT_ITEM with that item when SelectThisItem is called. Assigning MyStoreItem redraws the
 * labels at once, and Start redraws them and sets the sprite, so _storeItem must be assigned
 * before Start runs.
 */
using UnityEngine;

public class StoreItemBehaviour : MonoBehaviour 
{
	private StoreItemsInfo		_storeItem;
	private bool				isLocked;

	void OnEnable()
	{
		// isLocked is set to true in Awake and cleared only by Unlock, so setItemIcon runs only on
		// enables after an Unlock call.
		if(!isLocked)
			setItemIcon();
	}
	
	void Awake()
	{
		isLocked = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		SetDisplayText();
		this.gameObject.GetComponent<tk2dSprite>().SetSprite(_storeItem.spriteId);
		Messenger<StoreItemsInfo>.AddListener("SELECT_ITEM", disableMe);
		Messenger.AddListener("POPUP_CLOSED",enableMe);
	}
	
	void Update ()
	{
	}
	
	void SelectThisItem()
	{
		Messenger<StoreItemsInfo>.Broadcast("SELECT_ITEM", _storeItem, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void disableMe(StoreItemsInfo item)
	{
	}
	
	private void enableMe()
	{
	}
	
	private void SetDisplayText()
	{
		// Item Name
		tk2dTextMesh textLable 		= this.gameObject.transform.Find("ItemName").GetComponent<tk2dTextMesh>();
		textLable.text				= _storeItem.displayName.ToUpper();
		textLable.Commit();
		
		// Price
		textLable					= this.gameObject.transform.Find("ItemPrice").GetComponent<tk2dTextMesh>();
		// The price is shown as stored, without upper-casing or localizing.
		textLable.text				= _storeItem.price;
		textLable.Commit();
		
		// Qty (if any)
		SetQtyDisplay();
	}
	
	private void SetQtyDisplay()
	{
	}
	
	public void setItemIcon()
	{
	}
	
	public StoreItemsInfo MyStoreItem
	{
		get
		{
			return _storeItem;
		}
		set
		{
			_storeItem = value;			
			SetDisplayText();
		}
	}
	
	public void changeOwnerQty(string qty)
	{
	}

	public void Unlock()
	{
		isLocked = false;
	}

}
