/*
 * Holds the LevelInfo for one hotel and reacts to it being selected or unlocked. Setting
 * IsSelected to true broadcasts HOTEL_CHOSEN with that info and plays any chase animation found
 * under the parent. UnlockHotel sets up the level's stats and plays the container's lock
 * animation.
 */
using UnityEngine;

public class LevelSelectBehaviour : MonoBehaviour {

    private LevelInfo _levelInfo;
    private bool _isSelected = false;

    void OnEnable() {

    }

    void OnDisable() {

    }

    public LevelInfo levelInfo {
        get {
            return _levelInfo;
        }

        set {
            _levelInfo = value;
        }
    }

    public bool IsSelected {
        get {
            return _isSelected;
        }

        set {
            _isSelected = value;

            // Every true assignment broadcasts again, even when already selected; false only
            // stores the flag.
            if (_isSelected) {
                Messenger<LevelInfo>.Broadcast("HOTEL_CHOSEN", _levelInfo, MessengerMode.DONT_REQUIRE_LISTENER);
                if((transform.parent.GetComponentInChildren<MainMenuChaseBehaviour>()) != null) {
                    transform.parent.GetComponentInChildren<MainMenuChaseBehaviour>().PlayAnimation();
                }
            }
        }
    }

    public void SelectHotel() {

    }

    public void UnlockHotel() {
        LevelStatsManager.Instance.InitializeLevel(levelInfo.levelID);
        // levelLock is filled only when the container spawned a lock, so this call fits locked
        // levels; the lock broadcasts HOTEL_CHOSEN itself when its animation ends.
        transform.parent.GetComponent<LevelContainerBehaviour>().levelLock.PlayAnimation();
    }
}
