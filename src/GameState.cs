/*
 * Keeps a lazily created singleton with a static click-blocking flag that starts blocked, and a
 * counter that is set back to zero whenever clicks become blocked.
 */
using UnityEngine;

public class GameState  {

    private static bool clicksBlocked = true;
    public int guestAnimFinished;

    private static GameState instance;

    private GameState() {

    }

    public static GameState Instance {
        get {
            if(instance == null) {
                instance = new GameState();
            }
            return instance;
        }
    }

    public void setClicksBlockedState(bool state) {
        clicksBlocked = state;
        if(state == true)
            guestAnimFinished = 0;
    }

    public bool areClicksBlocked() {
        return clicksBlocked;
    }
}
