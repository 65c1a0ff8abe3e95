/*
 * Runs the purchase popup for the talisman chosen on the choose screen. It learns that talisman
 * from SELECT messages and reads the unit price from the tile's txtPrice text each time it opens.
 * The up and down buttons change the quantity and a running total, and they grey themselves out at
 * the limits. Buying adds the talismans to the profile, subtracts the total from money, saves, and
 * broadcasts GET_MORE with MAIN so the choose screen hides the popup.
 */
using UnityEngine;

public class TalismanConfirmScreenBehaviour : MonoBehaviour {
    private GameObject _talismanQtyIcon;
    private GameObject _btnUp;
    private GameObject _btnDown;
    private GameObject _txtName;
    private GameObject _txtPrice;
    private GameObject _txtQty;

    private GameObject selectedTalisman;
    private TalismanInfo _talismanInfo;
    private GameObject _btnPurchase;
    private GameObject _btnCancel;

    public int talismanPrice;
    public int totalPrice;
    public int qtyChosen;
    public string talismanName;

    private Color enabledColor = new Color(1, 1, 1, 1);
    private Color disabledColor = new Color(0.6f, 0.6f, 0.6f, 1);

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	}

    void Awake()
    {
        this._txtName = transform.Find("txtName").gameObject;
        this._txtPrice = transform.Find("txtPrice").gameObject;

        this._talismanQtyIcon = transform.Find("TalismanQtyIcon").gameObject;
        this._txtQty = this._talismanQtyIcon.transform.Find("txtQty").gameObject;

        this._btnPurchase = transform.Find("btnBuy").gameObject;
        this._btnCancel = transform.Find("btnCancel").gameObject;

        this._btnUp = this._talismanQtyIcon.transform.Find("btnUp").gameObject;
        this._btnDown = this._talismanQtyIcon.transform.Find("btnDown").gameObject;

        // Subscribed in Awake and never removed, so the popup tracks the selection while hidden.
        // The SELECT that TalismanChooseScreenBehaviour.Start broadcasts fills it before the first
        // opening.
        Messenger<TalismanIconBehaviour>.AddListener("SELECT", this.handleSelectedTalisman);
    }

    void OnEnable()
    {
        if (selectedTalisman != null) {
            // The price text must be a plain integer, because SetDisplayInfo passes it to
            // int.Parse, which throws otherwise.
            string price = this.selectedTalisman.transform.Find("txtPrice").GetComponent<tk2dTextMesh>().text;
            this.SetDisplayInfo(price, this._talismanInfo.displayName.ToUpper());

            // Every opening starts at quantity 1, with the total equal to one unit's price. Down
            // starts disabled and up starts enabled.
            this.qtyChosen = 1;
            this.totalPrice = this.talismanPrice;
            SetPurchaseInfo(this.totalPrice, this.qtyChosen);
            SetQtyButtonsEnabled(true, false);
        }
    }

    void OnDisable()
    {
    }

    void yesPurchase()
    {
        // Inventory and money change first, then PURCHASE is announced and the profile saved. Only
        // then is the popup closed through GET_MORE.
        PlayerProfileModel.Instance.AddTalismanToInventory(this._talismanInfo.id, this.qtyChosen);
        PlayerProfileModel.Instance.money -= this.totalPrice;
        Messenger.Broadcast("PURCHASE", MessengerMode.DONT_REQUIRE_LISTENER);
        PlayerProfileModel.Instance.SaveToPlayerPrefs();

        Messenger<TalismanChooseScreenBehaviour.STATE>.Broadcast("GET_MORE", TalismanChooseScreenBehaviour.STATE.MAIN, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    void noPurchase()
    {
        Messenger<TalismanChooseScreenBehaviour.STATE>.Broadcast("GET_MORE", TalismanChooseScreenBehaviour.STATE.MAIN, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    void IncreaseQty()
    {
        this.SetQtyButtonsEnabled(true, true);

        this.qtyChosen++;
        this.totalPrice += this.talismanPrice;
        this.SetPurchaseInfo(this.totalPrice, this.qtyChosen);

        // Checks whether one more unit would reach the player's money, then undoes the check. With
        // price 50 and money 200: going from quantity 2 to 3 shows a total of 150, the check gives
        // 200 >= 200, and up is disabled.
        this.totalPrice += this.talismanPrice;
        if (this.totalPrice >= PlayerProfileModel.Instance.money) {
            this.SetQtyButtonsEnabled(false, true);
        }
        this.totalPrice -= this.talismanPrice;
    }

    void DecreaseQty()
    {
        // Down stays off unless the quantity is still above 1 after the decrement. Going from 2 to
        // 1 leaves it off, while going from 3 to 2 turns it back on.
        this.SetQtyButtonsEnabled(true, false);

        this.qtyChosen--;
        this.totalPrice -= this.talismanPrice;

        if (this.qtyChosen > 1) {
            this.SetQtyButtonsEnabled(true, true);
        }

        this.SetPurchaseInfo(this.totalPrice, this.qtyChosen);
    }

    /// <summary>
    /// Each button gets both a tint (white or grey) and an enabled flag on its tk2dButton.
    /// </summary>
    private void SetQtyButtonsEnabled(bool up, bool down) {
        tk2dSprite downButtonSprite = this._btnDown.GetComponent<tk2dSprite>(),
                     upButtonSprite = this._btnUp.GetComponent<tk2dSprite>();
        
        if (down) {
            downButtonSprite.color = enabledColor;
            this._btnDown.GetComponent<tk2dButton>().enabled = true;
        } else {
            downButtonSprite.color = disabledColor;
            this._btnDown.GetComponent<tk2dButton>().enabled = false;
        }

        if (up) {
            upButtonSprite.color = enabledColor;
            this._btnUp.GetComponent<tk2dButton>().enabled = true;
        } else {
            upButtonSprite.color = disabledColor;
            this._btnUp.GetComponent<tk2dButton>().enabled = false;
        }
    }

    private void handleSelectedTalisman(TalismanIconBehaviour tib)
    {
        // The talisman info is read again only when a different tile is selected.
        if (this.selectedTalisman != tib.gameObject) {
            this.selectedTalisman = tib.gameObject;
            this._talismanInfo = this.selectedTalisman.GetComponent<TalismanIconBehaviour>().talismanInfo;
        }
    }

    private void SetPurchaseInfo(int price, int qty)
    {
        // Quantity is shown with group separators; the price is shown as a plain number.
        this._txtQty.GetComponent<tk2dTextMesh>().text = qty.ToString("#,##0");
        this._txtPrice.GetComponent<tk2dTextMesh>().text = price.ToString();

        this._txtPrice.GetComponent<tk2dTextMesh>().Commit();
        this._txtQty.GetComponent<tk2dTextMesh>().Commit();
    }
    
    public void SetDisplayInfo(string price, string name)
    {
        // talismanPrice is the unit price used by IncreaseQty and DecreaseQty.
        this.talismanPrice = int.Parse(price);
        this.talismanName = name;

        this._txtName.GetComponent<tk2dTextMesh>().text = this.talismanName;
        this._txtName.GetComponent<tk2dTextMesh>().Commit();
    }
}
