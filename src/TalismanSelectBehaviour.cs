/*
 * Fills a list of talisman icons from PlayerProfileModel in one of two modes set by isDisplay. In
 * display mode, every icon shows the profile's selected talisman and is disabled; the object
 * starts at x 2000 and tweens to x 650 on enable. In list mode, icon i shows profile talisman i
 * and is enabled. In levels whose objective is "TURN_LIMIT", talisman 2 is shown as 0 in display
 * mode and the third icon is disabled in list mode. It also shows and closes the out-of-boobucks
 * warning.
 */
using UnityEngine;
using System.Collections.Generic;

// Display of Talisman - Main Menu
public class TalismanSelectBehaviour : MonoBehaviour {

    public List<TalismanIconBehaviour> talismans;
    public bool isDisplay;
    public StoreBehaviour store;
    public GameObject outOfBoobucks;
    public Vector3 startPosition;
	// Use this for initialization
    
    public void Awake()
    {
        // The display copy starts at x 2000; OnEnable tweens it to x 650.
        startPosition = new Vector3(2000f,-90f, -375f);
        if(isDisplay)
            gameObject.transform.localPosition = startPosition;

        // Subscribed in Awake and removed only in OnDestroy, so the warning can be shown while
        // this object is disabled.
        Messenger.AddListener("SHOW_BOOBUCKS_WARNING", this.ShowBooBucksWarning);
        // Display mode fills only the first icon's strings. List mode uses index i for both the
        // icon list and the profile list, so the profile needs at least as many talismans as there
        // are icons.
        if(isDisplay)
            SetToSelected();
        else
            for(int i =0; i < talismans.Count; i ++)
                SetLocalizedStringsDisplay(talismans[i],i);
           
        this.Init();
    }

    void SetLocalizedStringsDisplay(TalismanIconBehaviour tib, int selTal)
    {
        tib.talismanInfo = PlayerProfileModel.Instance.talismans.talismans[selTal];

        tib.talName = Strings.Instance.GetString(tib.talismanInfo.displayName).ToUpper();
        tib.talDesc = Strings.Instance.GetString(tib.talismanInfo.description).ToUpper();
        // Tier keys are the base key with "_TIER1" to "_TIER3" appended. All of the looked-up
        // strings are upper-cased.
        tib.talTier1Name = Strings.Instance.GetString(tib.talismanInfo.displayName + "_TIER1").ToUpper();
        tib.talTier1Desc = Strings.Instance.GetString(tib.talismanInfo.description + "_TIER1").ToUpper();
        tib.talTier2Name = Strings.Instance.GetString(tib.talismanInfo.displayName + "_TIER2").ToUpper();
        tib.talTier2Desc = Strings.Instance.GetString(tib.talismanInfo.description + "_TIER2").ToUpper();
        tib.talTier3Name = Strings.Instance.GetString(tib.talismanInfo.displayName + "_TIER3").ToUpper();
        tib.talTier3Desc = Strings.Instance.GetString(tib.talismanInfo.description + "_TIER3").ToUpper();
        tib.SetIcon();
     }

    void SetToSelected()
    {
        // selectedLevel is 1-based, so level 1 reads levelInfo[0].
        bool isPuzzle = PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.selectedLevel - 1].objective == "TURN_LIMIT";
        int selTal = PlayerProfileModel.Instance.selectedTalisman;
        if(isPuzzle && PlayerProfileModel.Instance.selectedTalisman == 2)
            selTal = 0;

        SetLocalizedStringsDisplay(talismans[0],selTal);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("SHOW_BOOBUCKS_WARNING", this.ShowBooBucksWarning);
    }

    public void Init()
    {
        bool isPuzzle = PlayerProfileModel.Instance.levels.levelInfo[PlayerProfileModel.Instance.selectedLevel-1].objective == "TURN_LIMIT";
        for(int i = 0; i < talismans.Count; i++)
        {
            if(isDisplay)
            {
                int selTal = PlayerProfileModel.Instance.selectedTalisman;
                if(isPuzzle && PlayerProfileModel.Instance.selectedTalisman == 2)
                    selTal = 0;
                
                        // In display mode, every icon gets the same talisman.
                        talismans[i].talismanInfo = PlayerProfileModel.Instance.talismans.talismans[selTal];            
            }
            else
            {
                talismans[i].talismanInfo = PlayerProfileModel.Instance.talismans.talismans[i];
            }
            if(!isDisplay)
                talismans[i].EnableTalisman();
            else
                talismans[i].DisableTalisman();

            talismans[i].SetText();
            talismans[i].SetOwnerQty();         
        }

        // Disables the icon at list position 2.
        if(!isDisplay && isPuzzle)
            DisableTalisman(2);

    }

    void OnEnable()
    {
        StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;
        for(int i =0; i < talismans.Count; i ++)
        {
            // Marks the icon whose id matches the talisman type that TalismanChooseScreenBehaviour
            // stored in SessionModel, and refreshes each icon's quantity.
            if(talismans[i].talismanInfo.id == (int)SessionModel.Instance.talismanType)
            {
                talismans[i].selected = true;
            }
            else
            {   
                talismans[i].selected = false;
            }
            talismans[i].SetOwnerQty();
        }

        // make sure selected is in the right position
        if(isDisplay){
            // Tweens the display copy to x 650 over 0.75 s; OnTweenInComplete re-enables the back
            // button.
            MoveSelectedDisplay(new Vector3(650f,-90f, -375f), .75f);
        }
        
    }

    void OnDisable()
    {
    }

    public void DisableTalisman(int talismanId)
    {
        // The argument is used as an index into talismans.
        talismans[talismanId].DisableTalisman();
    }

    public void ShowWarning()
    {
        StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;

        // Unlike ShowBooBucksWarning, this also clears the store flag.
        if(!isDisplay)
            outOfBoobucks.SetActive(true);
    }

    private void ShowBooBucksWarning()
    {
        if(!isDisplay)
            outOfBoobucks.SetActive(true);
    }

    public void CloseWarning()
    {
        UISoundManager.PlayButtonClick();
        outOfBoobucks.SetActive(false);
    }

    private void ShowBoobucks()
    {
        CloseWarning();
        // Closing plays a click sound. Only list mode opens the store.
        if(!isDisplay)
            store.OpenStore(StoreBehaviour.BOOBUCKS, true, string.Empty);
    }


    private void OnTweenComplete()
    {
        // Runs after an outward tween: it re-enables the back button and then deactivates this
        // object.
        Messenger<bool>.Broadcast("ENABLE_BACK_BUTTON", true, MessengerMode.DONT_REQUIRE_LISTENER);
        this.gameObject.SetActive(false);
    }

    private void OnTweenInComplete()
    {
        Messenger<bool>.Broadcast("ENABLE_BACK_BUTTON", true, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public void MoveSelectedDisplay(Vector3 newPos, float time, bool isOut = false)
    {
        // The back button stays disabled for the whole tween. The completion method is passed to
        // MoveTo by string name.
        Messenger<bool>.Broadcast("ENABLE_BACK_BUTTON", false, MessengerMode.DONT_REQUIRE_LISTENER);
        
        if(isOut)
            this.gameObject.MoveTo(newPos, time, iTween.EaseType.easeOutQuint, "OnTweenComplete", true);
        else
            this.gameObject.MoveTo(newPos, time, iTween.EaseType.easeOutQuint, "OnTweenInComplete", true);
    }

    public void ChangeSelectedDisplay(bool isPuzzle = false)
    {
        int id = PlayerProfileModel.Instance.selectedTalisman;
        // Uses the same TURN_LIMIT substitution as SetToSelected, but the caller supplies isPuzzle
        // instead of reading the level.
        if(isPuzzle && PlayerProfileModel.Instance.selectedTalisman == 2)
            id = 0;

        SetLocalizedStringsDisplay(talismans[0],id);
        talismans[0].ChangeTalisman();
    }
}
