/*
 * Runs a screen with two scrolling tile lists, one of talismans and one of creature packs, and
 * keeps one tile marked in each. It also shows one list at a time behind a transition overlay,
 * opens and closes a purchase popup, and starts the game with the chosen talisman. Unity calls
 * Awake, then OnEnable, then Start. Awake caches the containers, OnEnable finds the popup and
 * description box and subscribes to Messenger events, and Start marks the first tile of each list.
 * The selection, the current tab and the popup state are changed only through the SELECT,
 * SELECT_CREATURE_PACK, TAB_SELECT and GET_MORE messages and the button methods.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class TalismanChooseScreenBehaviour : MonoBehaviour {
    public enum STATE: int {
        MAIN        =  0,
        POPUP       =  1,
        STORE       =  2,
        OFF         =  3,
    }

    private GameObject _confirmationPopup;
    private GameObject _descriptionBox;

    private STATE _currentState;
    private TalismanTabButtonBehaviour.TYPE _currentSelection;

	// Use this for initialization
	void Start () {
        GameObject talismanTileContainer = transform.Find("MiddleCenterAnchor/TalismanTileContainer").gameObject;
        MenuTileSystemBehaviour tsb = talismanTileContainer.GetComponent<MenuTileSystemBehaviour>();
        selectedTalisman = tsb.GetFirstTile();

        TileSystemScrollBehaviour tss = talismanTileContainer.GetComponent<TileSystemScrollBehaviour>();
        // The scroll component copies the tile system's width before SetPosition lays the tiles
        // out.
        tss.Width = tsb.Width;

        tsb.SetPosition();

        GameObject creaturePackContainer = transform.Find("MiddleCenterAnchor/CreatureTileContainer").gameObject;
        tsb = creaturePackContainer.GetComponent<MenuTileSystemBehaviour>();
        selectedCreaturePack = tsb.GetFirstTile();

        tss = creaturePackContainer.GetComponent<TileSystemScrollBehaviour>();
        tss.Width = tsb.Width;

        tsb.SetPosition();

        // Passing the tile already stored clears its mark and then sets it again. It also fills
        // the description text and writes the talisman type to SessionModel.
        SetSelectedTalisman(this.selectedTalisman.GetComponent<TalismanIconBehaviour>());
        SetSelectedCreaturePack(this.selectedCreaturePack.GetComponent<CreaturePackIconBehaviour>());
        // The purchase popup learns the marked talisman as it would from a tap on the card.
        Messenger<TalismanIconBehaviour>.Broadcast("SELECT", this.selectedTalisman.GetComponent<TalismanIconBehaviour>(), MessengerMode.DONT_REQUIRE_LISTENER);
        // This is the first call that toggles the containers, because the call in OnEnable skipped
        // them. The talisman container is shown and the creature container is hidden.
        this.SetBackgrounds(true, false);

        // Matches the talisman view just shown, so OnTransition restores it when the talisman tab
        // is chosen.
        this._currentSelection = TalismanTabButtonBehaviour.TYPE.TALISMANS;

        // Console commands
        DebugConsole.RegisterCommand("AddMoney", ConsoleAddMoney);
        DebugConsole.RegisterCommand("ClearPlayerPrefs", ConsoleClearProfileData);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Stays null until Start runs. OnEnable uses that to tell its first call from later ones.
    /// </summary>
    GameObject selectedTalisman;
    GameObject selectedCreaturePack;
    float width;
    GameObject creatureContainer;
    GameObject talismanContainer;
    GameObject transitionOverlay;

    public GameObject creatureBg;
    public GameObject creatureBgR;
    public GameObject talismanBg;
    public GameObject talismanBgR;

    public GameObject creatureBgFlat;
    public GameObject talismanBgFlat;

    /// <summary>
    /// Awake runs before OnEnable and Start, so ChangeSelection and SetBackgrounds can always use
    /// these cached objects.
    /// </summary>
    void Awake()
    {
        this.creatureContainer = transform.Find("MiddleCenterAnchor/CreatureTileContainer").gameObject;
        this.talismanContainer = transform.Find("MiddleCenterAnchor/TalismanTileContainer").gameObject;
        this.transitionOverlay = transform.Find("MiddleCenterAnchor/TransitionOverlay").gameObject;
    }

    void OnEnable()
    {
        // The popup is hidden and the state reset on every enable, so the screen always reopens in
        // MAIN. _descriptionBox must be found before the SetBackgrounds call below, which toggles
        // it.
        _confirmationPopup = transform.Find("MiddleCenterAnchor/PurchaseConfirmation").gameObject;
        _descriptionBox = transform.Find("BottomCenterAnchor/DescriptionBox").gameObject;
        _confirmationPopup.SetActive(false);
        this._currentState = STATE.MAIN;

        // Listeners live only while enabled and are removed in OnDisable. The SELECT broadcast in
        // Start also reaches handleSelectedTalisman, which ignores it because the tile is already
        // stored.
        Messenger<TalismanIconBehaviour>.AddListener("SELECT", this.handleSelectedTalisman);
        Messenger<CreaturePackIconBehaviour>.AddListener("SELECT_CREATURE_PACK", this.handleSelectedPack);
        Messenger<STATE>.AddListener("GET_MORE", SetState);
        Messenger<TalismanTabButtonBehaviour.TYPE>.AddListener("TAB_SELECT", ChangeSelection);

        // The containers are left as they are until Start has picked from the lists; see the note
        // in SetBackgrounds.
        this.SetBackgrounds(true, false, this.selectedTalisman == null);
    }

    void OnDisable()
    {
        Messenger<TalismanIconBehaviour>.RemoveListener("SELECT", this.handleSelectedTalisman);
        Messenger<CreaturePackIconBehaviour>.RemoveListener("SELECT_CREATURE_PACK", this.handleSelectedPack);
        Messenger<STATE>.RemoveListener("GET_MORE", SetState);
        Messenger<TalismanTabButtonBehaviour.TYPE>.RemoveListener("TAB_SELECT", ChangeSelection);
    }

    //Anims are done via the buttons, nothing more to set here
    public void SetState(STATE state)
    {
        // Repeated requests are ignored. For example, GET_MORE with MAIN while already in MAIN
        // does not broadcast UPDATE_MONEY again.
        if (state == this._currentState) {
            return;
        }

        switch (state) {
            case STATE.MAIN:
                this._confirmationPopup.SetActive(false);
                this._currentState = STATE.MAIN;
                // Returning to MAIN asks listeners to refresh the money display. The confirm popup
                // sends this after a purchase.
                Messenger.Broadcast("UPDATE_MONEY");
                break;
            case STATE.POPUP:
                this._confirmationPopup.SetActive(true);
                this._currentState = STATE.POPUP;
                break;
            case STATE.STORE:
                // STORE leaves _currentState unchanged and only asks the main menu to switch
                // screens, so the check above never filters a repeated STORE.
                Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.STORE, MessengerMode.DONT_REQUIRE_LISTENER);
                break;
        }
    }

    //buttons
    private void Play()
    {
        // Uses the talisman id as the inventory key. One of that talisman is removed and the
        // profile saved before the Game level loads.
        int index = selectedTalisman.GetComponent<TalismanIconBehaviour>().talismanInfo.id;
        
        PlayerProfileModel.Instance.removeTalismanFromInventory(index);
        PlayerProfileModel.Instance.SaveToPlayerPrefs();

        Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, null, false);
        Application.LoadLevel("Game");
    }

    private void Store()
    {
        SetState(STATE.STORE);
    }

    private void GetMore()
    {
        // Goes through the Messenger rather than calling SetState, so the popup opens through the
        // GET_MORE listener added in OnEnable.
        Messenger<STATE>.Broadcast("GET_MORE", STATE.POPUP, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void Back()
    {
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void handleSelectedTalisman(TalismanIconBehaviour tib)
    {
        // Tapping the tile that is already selected does nothing.
        if (this.selectedTalisman != tib.gameObject) {
            SetSelectedTalisman(tib);
        }
    }

    private void handleSelectedPack(CreaturePackIconBehaviour cip)
    {
        // No sameness check here: choosing the marked pack again clears its mark and sets it once
        // more.
        SetSelectedCreaturePack(cip);
    }

    private void ChangeSelection(TalismanTabButtonBehaviour.TYPE type)
    {
        this._currentSelection = type;

        // The backgrounds swap halfway through the overlay clip. For a 1.0 s clip, OnTransition
        // runs after 0.5 s. Invoke finds the method by its string name.
        this.transitionOverlay.animation.Play();
        this.Invoke("OnTransition", this.transitionOverlay.animation.clip.length / 2.0f);
    }

    private void OnTransition()
    {
        // Reads the field when the delayed call fires, so the latest tab chosen wins.
        switch (this._currentSelection) {
            case TalismanTabButtonBehaviour.TYPE.CREATURES:
                this.SetBackgrounds(false, true);

                break;
            case TalismanTabButtonBehaviour.TYPE.TALISMANS:
                this.SetBackgrounds(true, false);
                break;
        }
    }

    /// <summary>
    /// Pass firstRun only from OnEnable before Start; on other calls the talisman and creature
    /// containers follow the same flags as their backgrounds.
    /// </summary>
    private void SetBackgrounds(bool talisman, bool creature, bool firstRun = false)
    {
        this.creatureBg.SetActive(creature);
        this.creatureBgR.SetActive(creature);

        this.talismanBg.SetActive(talisman);
        this.talismanBgR.SetActive(talisman);
        
        this.creatureBgFlat.SetActive(creature);
        this.talismanBgFlat.SetActive(talisman);

        // The description box is shown only with the talisman list.
        this._descriptionBox.SetActive(talisman);

        // Oddly enough, if we do this in the Awake method or
        // somewhere in the overall loadup chain, the text doesn't
        // display correctly and we need to take them all out in this
        // scene and just restart the app a few times after it starts
        // working
        if (!firstRun) {
            this.creatureContainer.SetActive(creature);
            this.talismanContainer.SetActive(talisman);
        }
    }

    private void SetSelectedCreaturePack(CreaturePackIconBehaviour cip)
    {
        // Relies on Start having stored a pack, because the previous one is unmarked through this
        // field.
        this.selectedCreaturePack.GetComponent<CreaturePackIconBehaviour>().Selected = false;

        cip.Selected = true;
        this.selectedCreaturePack = cip.gameObject;
    }

    private void SetSelectedTalisman(TalismanIconBehaviour tib)
    {
        // The description is upper-cased, and Commit applies the new text to the tk2d mesh.
        tk2dTextMesh description = this._descriptionBox.transform.Find("txtDesc").GetComponent<tk2dTextMesh>();
        description.text = tib.talismanInfo.description.ToUpper();
        description.Commit();

        this.selectedTalisman.GetComponent<TalismanIconBehaviour>().selected = false;

        tib.selected = true;
        // The talisman id is cast to Talisman.TYPE. TalismanSelectBehaviour.OnEnable compares ids
        // against this value to mark its icon.
        SessionModel.Instance.talismanType = (Talisman.TYPE)tib.talismanInfo.id;
        this.selectedTalisman = tib.gameObject;
    }

    public object ConsoleAddMoney(params string[] args)
    {
        // Adds 100 to money and saves at once.
        PlayerProfileModel.Instance.money += 100;
        PlayerProfileModel.Instance.SaveToPlayerPrefs();

        return "100 boo bucks added!";
    }

    public object ConsoleClearProfileData(params string[] args)
    {
        // Only the stored prefs are deleted. PlayerProfileModel.Instance is not touched here, so
        // the reply asks for a restart.
        EncryptedPlayerPrefs.DeleteAll();

        return "Wiped Profile! Please restart the game.";
    }
}
