using UnityEngine;

/// <summary>
/// Store screen card for one talisman: selecting it when unlocked, buying the unlock, and showing
/// tier text and colours.
/// </summary>
public class TalismanIconBehaviour : MonoBehaviour 
{
	public bool talEnabled;
	
	public string talName;
	public string talDesc;
	
	public string talTier1Name;
	public string talTier1Desc;

	public string talTier2Name;
	public string talTier2Desc;
	
	public string talTier3Name;
	public string talTier3Desc;
	
	private TalismanInfo _talismanInfo;

	private Color enabledColor = new Color(1f, 1f, 1f, 1f);
	private Color disabledColor = new Color(0.6f, 0.6f, 0.6f, 1f);
	
	
	public GameObject selectedDisplay;
	
	private GameObject storeButtonGO;
	
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtDescription;
	public tk2dTextMesh txtQty;
	
	public tk2dTextMesh txtTier1Name, txtTier1Desc;
	public tk2dTextMesh txtTier2Name, txtTier2Desc;
	public tk2dTextMesh txtTier3Name, txtTier3Desc;
	
	public tk2dSprite talismanIcon;
	public tk2dSprite talismanBackDrop;
	public tk2dSprite talismanHighlight;
	public tk2dSprite talismanShade;
	
	private tk2dSprite sprSelectedOverlay;

	private tk2dButton btnStore;
	private tk2dButton btnSelect;
	
	public GameObject lockedText;
	public GameObject unlockButton;
	
	private int myPrice;
	private bool _selected = false;
	public bool isConfimTalisman = false;
	
	//no store button or selected display if true
	public bool isUnlocked = false;
	public bool isDisplayIcon = false;

	private int playerQty;

	private void Awake()
	{
		// Children named "SelectedOverlay" and "btnStore" must exist; OnEnable uses these
		// references.
		sprSelectedOverlay = transform.Find("SelectedOverlay").GetComponent<tk2dSprite>();
		
		storeButtonGO =transform.Find("btnStore").gameObject;

		//shortcut to our button
		btnSelect = GetComponent<tk2dButton>();
		btnStore = storeButtonGO.GetComponent<tk2dButton>();
	}
	
	private void OnEnable()
	{
		//hide store button if this is just a display icon
		if(isDisplayIcon)
		{
			storeButtonGO.SetActive(false);
		}
		
		Messenger.AddListener("UPDATE_TALISMAN", SetOwnerQty);
		Messenger.AddListener("PURCHASE", Purchase);
		btnSelect.ButtonPressedEvent += SelectTalisman;
		
		CheckCanAfford();
		updateSelectedDisplay();
	}
	
	private void OnDisable()
	{	
		Messenger.RemoveListener("UPDATE_TALISMAN", SetOwnerQty);
		Messenger.RemoveListener("PURCHASE", Purchase);
		btnSelect.ButtonPressedEvent -= SelectTalisman;
	}
	
	// Use this for initialization
	void Start () 
	{
		// _talismanInfo is assigned after the card is painted, which runs Awake and OnEnable, so
		// CheckUnlock reads it here.
		CheckCanAfford();
		CheckUnlock();
		SetText();
		SetOwnerQty();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// After a purchase, refreshes the shown quantity.
	/// </summary>
	private void Purchase()
	{
		CheckCanAfford();
		SetOwnerQty();
	}
	
	/**
	 * open the store on the page the player can afford
	 */
	private void handleStoreButton()
	{
		//if player has at least the minimum talisman amount, show them the talisman page
		if(PlayerProfileModel.Instance.money >= StoreBehaviour.MIN_TALISMAN_COST)
		{
			Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.TALISMAN, false, ((Talisman.TYPE)_talismanInfo.id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
		}//else take them straight to the bundles
		else
		{
			Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.BUNDLE, true, ((Talisman.TYPE)_talismanInfo.id).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	public void SelectTalisman(tk2dButton source)
	{
		//select talisman if they're unlocked
		if(isUnlocked)
		{
			sprSelectedOverlay.animation.Play();
			
			//set to player profile
			PlayerProfileModel.Instance.selectedTalisman = talismanInfo.id;

			Messenger<TalismanIconBehaviour>.Broadcast("SELECT", this, MessengerMode.DONT_REQUIRE_LISTENER);
		}//not unlocked-- see if player has enough boobucks to purchase and unlock
		else if(PlayerProfileModel.Instance.money >= _talismanInfo.cost)
		{
			// Money is taken before the unlock call, and CheckUnlock then refreshes the card to
			// its unlocked look.
			PlayerProfileModel.Instance.money -= _talismanInfo.cost;
			PlayerProfileModel.Instance.UnlockTalisman(((Talisman.TYPE)_talismanInfo.id).ToString());
			SoundEffectManager.Instance.playSoundByName("scaremeter_buy-out_cash_register");
			CheckUnlock();
		}//not enough money: show pop up
		else
		{
			Messenger.Broadcast("SHOW_BOOBUCKS_WARNING", MessengerMode.DONT_REQUIRE_LISTENER);
			SoundEffectManager.Instance.playSoundByName("01_ui_generic_1");
		}
	}
	
	/**
	 * update all text
	 */
	public void SetText()
	{
		txtName.text = talName.ToUpper();
		txtName.Commit();
		
		txtDescription.text = talDesc.ToUpper();
		txtDescription.Commit();
		
		txtTier1Name.text = talTier1Name.ToUpper();
		txtTier1Name.Commit();
		
		txtTier1Desc.text = talTier1Desc.ToUpper();
		txtTier1Desc.Commit();
		
		txtTier2Name.text = talTier2Name.ToUpper();
		txtTier2Name.Commit();
		
		txtTier2Desc.text = talTier2Desc.ToUpper();
		txtTier2Desc.Commit();
		
		txtTier3Name.text = talTier3Name.ToUpper();
		txtTier3Name.Commit();
		
		txtTier3Desc.text = talTier3Desc.ToUpper();
		txtTier3Desc.Commit();
		
		// Renames the GameObject after the display name.
		name = _talismanInfo.displayName + "_Talisman";
	}
	
	/**
	 * set icon
	 */
	public void SetIcon()
	{
		talismanIcon.SetSprite(((Talisman.TYPE)_talismanInfo.id).ToString());
	}
	
	/**
	 * show qty of this talisman type inventory
	 */
	public void SetOwnerQty()
	{
		txtQty.text = PlayerProfileModel.Instance.CountTalismanInventory(talismanInfo.id.ToString());
		txtQty.Commit();
	}
	
	public void CheckUnlock()
	{
		// Unlock state is read from the profile by type name, so _talismanInfo.id must map onto
		// Talisman.TYPE.
		isUnlocked = PlayerProfileModel.Instance.IsTalismanUnlocked(((Talisman.TYPE)_talismanInfo.id).ToString());
		
		if(!isUnlocked)
		{
			// Locked cards show in grey with their tier text hidden and the unlock prompt shown.
			btnStore.gameObject.SetActive(false);
			
			talismanBackDrop.color = HexConverter.HexToColor("999999");
			talismanShade.color = HexConverter.HexToColor("000000");
			talismanHighlight.color = HexConverter.HexToColor("FFFFFF");
			
			txtTier1Name.renderer.enabled = false;
			txtTier1Desc.renderer.enabled = false;
			
			txtTier2Name.renderer.enabled = false;
			txtTier2Desc.renderer.enabled = false;
			
			txtTier3Name.renderer.enabled = false;
			txtTier3Desc.renderer.enabled = false;
			
			lockedText.SetActive(true);
			unlockButton.SetActive(true);
		}
		else
		{
			//don't show store button if this is the confirm display
			if(!isDisplayIcon)
			{
				btnStore.gameObject.SetActive(true);
			}
			
			talismanBackDrop.color = HexConverter.HexToColor(_talismanInfo.backdropColor);
			talismanShade.color = HexConverter.HexToColor(_talismanInfo.shadeColor);
			talismanHighlight.color = HexConverter.HexToColor(_talismanInfo.highlightColor);
			
			txtTier1Name.renderer.enabled = true;
			txtTier1Desc.renderer.enabled = true;
			
			txtTier2Name.renderer.enabled = true;
			txtTier2Desc.renderer.enabled = true;
			
			txtTier3Name.renderer.enabled = true;
			txtTier3Desc.renderer.enabled = true;
			
			lockedText.SetActive(false);
			unlockButton.SetActive(false);
		}
	}
	
	/**
	 * change all the params to this new talisman type
	 */
	public void ChangeTalisman()
	{
		SetText();
		SetOwnerQty();
		SetIcon();
	}
	
	public void CheckCanAfford()
	{
	}

	/// <summary>
	/// Setting this also refreshes the selected marker.
	/// </summary>
	public bool selected
	{
		get
		{
			return _selected;
		}
		
		set
		{
			_selected = value;
			updateSelectedDisplay();
		}
	}
	
	private void updateSelectedDisplay()
	{
		selectedDisplay.SetActive(_selected);
	}
	
	public TalismanInfo talismanInfo
	{
		set
		{
			_talismanInfo = value;
		}
		
		get
		{
			return _talismanInfo;
		}
	}

	public void EnableTalisman()
	{
		// Sets the collider to this behaviour's own enabled state.
		collider.enabled = enabled;
		
		txtDescription.text = talDesc.ToUpper();
		txtDescription.Commit();
		
		talEnabled = true;
	}
	
	public void DisableTalisman()
	{
		collider.enabled = false;
		
		// The disabled text replaces the description; EnableTalisman restores it.
		txtDescription.text = "CAN'T BE SELECTED IN THIS GAME MODE.";
		txtDescription.Commit();
		
		talEnabled = false;
	}
}
