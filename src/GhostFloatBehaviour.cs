/*
 * Stops this object's legacy animation when GAME_OVER is broadcast and unsubscribes on destroy.
 */
using UnityEngine;

public class GhostFloatBehaviour : MonoBehaviour
{

	void Awake ()
    {
        Messenger.AddListener("GAME_OVER", OnGameOver);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GAME_OVER", OnGameOver);
    }

    void OnGameOver()
    {
        animation.Stop();
    }
}
