/*
 * Listens for "START_UNLOCK_SEQUENCE" and snaps the sibling scroll strip to the tile indexed by
 * the profile's highestLevel. When the snap broadcasts "MOVE_TO_LEVEL_COMPLETE", it unlocks the
 * selected level if the profile has an unlock pending.
 */
using UnityEngine;

public class LevelUnlockBehaviour : MonoBehaviour {

    private bool _delayLock = false;

    #region Event Handlers

    void OnEnable() {
        Messenger.AddListener("START_UNLOCK_SEQUENCE", StartUnlockSequence);
    }

    void OnDisable() {
        Messenger.RemoveListener("START_UNLOCK_SEQUENCE", StartUnlockSequence);
    }

    #endregion Event Handlers

    void StartUnlockSequence () {
        // Subscribed before the move starts so the completion broadcast is caught; OpenLock
        // unsubscribes, so it runs once per sequence.
        Messenger.AddListener("MOVE_TO_LEVEL_COMPLETE", OpenLock);

        MoveToLevel();
    }

    void MoveToLevel() {
        GetComponent<LevelSelectScrollBehaviour>().MoveToLevel(PlayerProfileModel.Instance.highestLevel);
    }

    void OpenLock () {
        Messenger.RemoveListener("MOVE_TO_LEVEL_COMPLETE", OpenLock);

        // Clears the pending flag before unlocking, so a repeated completion does not unlock
        // again.
        if (PlayerProfileModel.Instance.unlockLevel && !_delayLock) {
            _delayLock = false;
            PlayerProfileModel.Instance.unlockLevel = false;
            GetComponent<LevelSelectScrollBehaviour>().selectedLevel.UnlockHotel();
        }
    }
}
