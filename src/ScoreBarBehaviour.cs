/*
 * Animates a horizontal score bar toward three star markers for the current level. Start turns the
 * rank scores into marker positions and percentage thresholds, both relative to rank3Score. Each
 * UPDATE_SCORE tweens the bar toward the current score. Every tween step runs MoveBarUpdate, which
 * moves the bar and lights the stars it has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreBarBehaviour : MonoBehaviour
{
    public List<tk2dSprite> stars;
    public tk2dSprite bar;

    /// <summary>
    /// Thresholds as a percent of rank3Score. maxScore cancels out, so a rank1Score of 1000 with a
    /// rank3Score of 4000 gives 25.
    /// </summary>
    private List<float> starPercentage = new List<float>();
    
    /// <summary>
    /// Star markers sit at rankScore × 475 / rank3Score, so the third star is always at x 475.
    /// </summary>
    private float maxScore = 475;
    private float precentage;
    

    /// <summary>
    /// The bar travels 495 units in x between these two positions.
    /// </summary>
    private Vector3 barStartPosition = new Vector3(-350f, 40f, 5f);
    private Vector3 barEndPosition = new Vector3(145f, 40f, 5f);
    private float barDifference;

    void OnEnable()
    {
        Messenger.AddListener("UPDATE_SCORE", MoveBar);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("UPDATE_SCORE", MoveBar);
    }

    public void Start()
    {
        starPercentage.Add(PlayerProfileModel.Instance.currentLevel.rank1Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score) / maxScore * 100); 
        starPercentage.Add(PlayerProfileModel.Instance.currentLevel.rank2Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score) / maxScore * 100);
        starPercentage.Add(PlayerProfileModel.Instance.currentLevel.rank3Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score) / maxScore * 100); 

        // With a rank1Score of 1000 and a rank3Score of 4000, the first star moves to x 118.75.
        stars[0].transform.localPosition = new Vector3((PlayerProfileModel.Instance.currentLevel.rank1Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score)), stars[0].transform.localPosition.y, stars[0].transform.localPosition.z);
        stars[1].transform.localPosition = new Vector3((PlayerProfileModel.Instance.currentLevel.rank2Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score)), stars[1].transform.localPosition.y, stars[1].transform.localPosition.z);
        stars[2].transform.localPosition = new Vector3((PlayerProfileModel.Instance.currentLevel.rank3Score * (maxScore / PlayerProfileModel.Instance.currentLevel.rank3Score)), stars[2].transform.localPosition.y, stars[2].transform.localPosition.z);

        bar.transform.localPosition = barStartPosition;

        barDifference = Mathf.Abs(barEndPosition.x - barStartPosition.x);
    }

    public void MoveBar()
    {
        float movePosition;

        // With a score of 2000 and a rank3Score of 4000, the move is 2000 × 495 / 4000 = 247.5,
        // giving a target x of -102.5. The clamp below caps it at 495.
        movePosition = GameModel.Instance.levelScore * (barDifference / PlayerProfileModel.Instance.currentLevel.rank3Score);

        if (movePosition + barStartPosition.x > barEndPosition.x) 
        {
            movePosition = barEndPosition.x - barStartPosition.x;
        }

        Vector3 position = new Vector3(barStartPosition.x + movePosition, barStartPosition.y, barStartPosition.z);

        // iTween ValueTo runs from the bar's current x to the target over one second and calls
        // MoveBarUpdate by name on this object at each step.
        Hashtable hash = new Hashtable();
        hash.Add("from", bar.transform.localPosition.x);
        hash.Add("to", position.x);
        hash.Add("time", 1f);
        hash.Add("onupdate", "MoveBarUpdate");
        hash.Add("onupdatetarget", this.gameObject);

        iTween.ValueTo(bar.gameObject, hash);

        // Once the score exceeds rank3Score, the listener is removed so the full bar stops getting
        // tweens.
        if (GameModel.Instance.levelScore > PlayerProfileModel.Instance.currentLevel.rank3Score)
        {
            Messenger.RemoveListener("UPDATE_SCORE", MoveBar);
        }

    }

    void MoveBarUpdate(float xValue)
    {
        bar.transform.localPosition = new Vector3(xValue, bar.transform.localPosition.y, bar.transform.localPosition.z);
        //Global Percentage
        
        precentage = ((xValue - barStartPosition.x) / barDifference) * 100;
        // Checked at every tween step, so each star lights as the bar passes its threshold.
        CheckStars();
    }

    /// <summary>
    /// Stars are checked in order: the second only after the first is reached, and the third only
    /// after the second. Lit sprites are never turned back.
    /// </summary>
    private void CheckStars()
    {
        if (precentage >= starPercentage[0])
        {
            ChangeStars(stars[0],"hhLvlStar15_0002");

            if (precentage >= starPercentage[1])
            {
                ChangeStars(stars[1], "hhLvlStar15_0003");

                if (precentage >= starPercentage[2])
                {
                    ChangeStars(stars[2], "hhLvlStar15_0004");

                }
            }
        }

    }

    private void ChangeStars(tk2dSprite sprite, string spriteName)
    {
        sprite.SetSprite(spriteName);
    }

}
