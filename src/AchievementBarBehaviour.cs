/*
 * Moves the achievement bar onto the score bar's local position whenever OnEnabled is called.
 */
using UnityEngine;

public class AchievementBarBehaviour
{
    public GameObject scoreBar;
    public GameObject achievementBar;

    public void OnEnabled()
    {
        achievementBar.transform.localPosition = scoreBar.transform.localPosition;
    }

}
