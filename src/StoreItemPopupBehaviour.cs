/*
 * A popup that describes a selected store item and starts a purchase. A SELECT_ITEM broadcast
 * activates it and copies the item into its child StoreItemBehaviour, which redraws that item's
 * labels. Purchase picks the store to open from the item's type string, and Close hides the popup
 * and broadcasts POPUP_CLOSED.
 */
using UnityEngine;

public class StoreItemPopupBehaviour : MonoBehaviour 
{
	private StoreItemBehaviour _storeItem;
	
	void Awake()
	{
		// Because the listener is added in Awake rather than OnEnable, it keeps receiving
		// selections after the popup is hidden, which is what reopens it.
		Messenger<StoreItemsInfo>.AddListener("SELECT_ITEM", handleItemSelected);
		tk2dButton closeButton = this.gameObject.transform.Find("btnClose").GetComponent<tk2dButton>();
		closeButton.ButtonPressedEvent += Close;
		tk2dButton purchaseButton = this.gameObject.transform.Find("btnPurchase").GetComponent<tk2dButton>();
		purchaseButton.ButtonPressedEvent += Purchase;
		_storeItem					=  this.gameObject.transform.Find("StoreItem").GetComponent<StoreItemBehaviour>();
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void handleItemSelected(StoreItemsInfo selectedItem)
	{
		this.gameObject.SetActive(true);
		SetDisplayInfo(selectedItem);
	}
	
	private void Close(tk2dButton src)
	{
		this.gameObject.SetActive(false);
		Messenger.Broadcast("POPUP_CLOSED", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void Purchase(tk2dButton src)
	{
		// Talisman items cast their numeric id to Talisman.TYPE and send its name, and boobucks
		// items send an empty string; any other type does nothing.
		if(_storeItem.MyStoreItem.type == "talisman")
			Messenger<string, bool, string>.Broadcast(StoreEvent.STORE_OPEN, StoreBehaviour.TALISMAN, false, ((Talisman.TYPE)_storeItem.MyStoreItem.id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
		else if(_storeItem.MyStoreItem.type == "boobucks")
			Messenger<string, bool, string>.Broadcast(StoreEvent.STORE_OPEN, StoreBehaviour.BOOBUCKS, true, string.Empty, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void SetDisplayInfo(StoreItemsInfo selectedItem)
	{
		tk2dTextMesh textLable = this.gameObject.transform.Find("txtDesc").GetComponent<tk2dTextMesh>();
		textLable.text			= selectedItem.description.ToUpper();
		textLable.Commit();
		
		// Assigned last; the description comes from selectedItem directly, and the setter then
		// redraws the name and price.
		_storeItem.MyStoreItem = selectedItem;
	}
}
