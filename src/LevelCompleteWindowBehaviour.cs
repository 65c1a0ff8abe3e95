/*
 * A level-complete window. In Awake it freezes time, ends the game, saves any better score or star
 * rank, pays Boo Bucks for newly earned stars, and fills in the banner text and colour. A delay
 * tween that ignores time scale then makes the first AnimateStar call, and later calls come from
 * START_STAR_ANIMATION. Each call bursts one star and shows the reward for a new star; the call
 * after the last earned star enables Next. Time scale goes back to 1 on destroy.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteWindowBehaviour : MonoBehaviour
{
	public StarRankBehaviour[] stars;
	public tk2dTextMesh levelNumberTextfield, scoreTextfield, booBucksTextfield, timeTextfield;
	public tk2dStaticSpriteBatcher banner;
	public tk2dSprite nextButton;
	public tk2dTextMesh nextButtonText;
	
	/// <summary>
	/// These two tints mark the Next button as disabled.
	/// </summary>
	private static Color grey = new Color(.5f,.5f,.5f,1);
	private static Color fadedpink = new Color(.3f,.3f,.3f,1);

	public float localX, localY, localZ;
	private int starAnimate;
	private float timer = .5f;
	private int changeStarSprite;

	public StarScoreBehaviour[] starScores;
	private int lowestStarAchieved = -1;
	private int moneyGained;
	
	void Awake () 
	{
		// A time scale of zero pauses gameplay; the tweens here set ignoretimescale so that they
		// still run.
		Time.timeScale = 0;
		GameModel.Instance.handleGameOver();
		SetStatsText();
		Messenger.AddListener("START_STAR_ANIMATION", AnimateStar);
		
		SoundEffectManager.Instance.playSoundByName("end_of_level_2");
		SoundEffectManager.Instance.playSoundByName("08_level_success");
	}	
	
	private void ShowNextButton()
	{
		if(!PlayerProfileModel.Instance.adsDisabled)
		{
			Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.BOTTOM_RIGHT);
		}
		
		nextButton.color = Color.white;
		nextButtonText.color = Color.white;
		nextButtonText.Commit();
		nextButton.enabled = true;
		nextButton.collider.enabled = true;
	}
	
	private void DisableNextButton()
	{
		nextButton.color = fadedpink;
		nextButtonText.color = grey;
		nextButtonText.Commit();
		nextButton.enabled = false;
		nextButton.collider.enabled = false;
	}
	
	void OnEnable()
	{
		DisableNextButton();
	}
	
	void Start()
	{
		Messenger.Broadcast("HIGHSOCRE", MessengerMode.DONT_REQUIRE_LISTENER);
		DisableNextButton();
	}
	void OnDisable()
	{
		Offers.deactivateOffersUI();
		DisableNextButton();
	}

	void OnDestroy()
	{
		Time.timeScale = 1;
		Messenger.RemoveListener("START_STAR_ANIMATION", AnimateStar);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetLocalPosition()
	{
		transform.localPosition = new Vector3(0,0,-250);
	}

	void handleGameOver()
	{
		gameObject.SetActive(true);
		GameModel.Instance.handleGameOver();
		SetStatsText();
	}
	
	void SetStatsText()
	{
		// CheckStats must run before the text is written because it computes moneyGained; SetStars
		// only starts a tween.
		SetStars();
		CheckStats();
		levelNumberTextfield.text = Strings.Instance.GetString("LEVEL").ToUpper()+ " "+PlayerProfileModel.Instance.currentLevel.levelNumber;
		scoreTextfield.text = GameModel.Instance.levelScore.ToString("###,###,##0 PTS");
		booBucksTextfield.text = moneyGained.ToString("###,###,##0");

		levelNumberTextfield.Commit();
		scoreTextfield.Commit();
		booBucksTextfield.Commit();

		// When no new stars paid anything, the Boo Bucks field is hidden and the score field is
		// moved to a fixed position.
		if(moneyGained == 0)
		{
			booBucksTextfield.gameObject.SetActive(false);
			scoreTextfield.gameObject.transform.localPosition = new Vector3(475,-440,0);
		}

		ObjectivesManager.Instance.objectivesMet = false;
		Color color = new Color(1,1,1);
		
		//evaluate the win conditions
		foreach(ObjectiveVO obj in PlayerProfileModel.Instance.objectives.objective)
		{
			//check string value against pool
			if(PlayerProfileModel.Instance.currentLevel.objective == obj.name)
			{
				// The banner takes the colour of the objective whose name matches the level's
				// objective; with no match it stays white.
				color = HexConverter.HexToColor(obj.color);
				break;
			}
		}
		foreach(tk2dBatchedSprite sprite in banner.batchedSprites)
		{
			sprite.color = color;
		}
		banner.Build();
	}
	
	void CheckStats()
	{
		bool dirty = false;
		// levelStats holds level n at index n - 1, so when that index is at or past Count, neither
		// update below runs and nothing is saved.
		if((PlayerProfileModel.Instance.currentLevel.levelNumber - 1) > PlayerProfileModel.Instance.levelStats.Count)
		{
			return;
		}
		
		//if the new level's score is greater than the current high score then replace it
		if((PlayerProfileModel.Instance.currentLevel.levelNumber - 1) < PlayerProfileModel.Instance.levelStats.Count)
		{
			if(GameModel.Instance.levelScore > PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].score)
			{
				PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].score = GameModel.Instance.levelScore;
				dirty = true;
			}
		}
		
		//if the new level's star ranking is better than the current star ranking the replace it
		if((PlayerProfileModel.Instance.currentLevel.levelNumber - 1) < PlayerProfileModel.Instance.levelStats.Count)
		{
			if(GameModel.Instance.currentLevelRank > PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].stars)
			{
				// The old star count is kept so that AnimateStar knows from which star index to
				// show rewards.
				lowestStarAchieved = PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].stars;
				// Only stars above the stored count are paid: an old count of 1 and a new rank of
				// 3 pays star 2 (1500) plus star 3 (2500), 4000 in all, and ranks above 3 add
				// nothing.
				for(int i = 
					PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].stars + 1; 
						i <= GameModel.Instance.currentLevelRank; 
							i++)
				{
					switch(i)
					{
						case 1:
						{
							moneyGained += 1000;
							break;
						}
						case 2:
						{
							moneyGained += 1500;
							break;
						}
						case 3:
						{
							moneyGained += 2500;
							break;
						}
						
						default:
							break;
							
					}
				}
				
				PlayerProfileModel.Instance.money += moneyGained;
				PlayerProfileModel.Instance.levelStats[PlayerProfileModel.Instance.currentLevel.levelNumber - 1].stars = GameModel.Instance.currentLevelRank;
				dirty = true;
			}
		}
		
		if(dirty)
		{
			// ChangeStat is passed the 1-based level number, not the list index.
			LevelStatsManager.Instance.ChangeStat(PlayerProfileModel.Instance.currentLevel.levelNumber);
		}
	}
	
	void SetStars()
	{
		starAnimate = 0;
		// This value tween from 0.1 to 0 ignores time scale and works as a delay; its completion
		// makes the first AnimateStar call, and OnTimer stores each tweened value in timer.
		Hashtable args = new Hashtable();
		args.Add("from", 0.1f);
        args.Add("to", 0);
		
        args.Add("onupdate", "OnTimer");
		args.Add("oncomplete", "AnimateStar");
		args.Add("oncompletetarget", gameObject);
        args.Add("onupdatetarget", gameObject);
		
        args.Add("ignoretimescale", true);
		args.Add("timer", .5f);
        iTween.ValueTo(scoreTextfield.gameObject, args);
	}
	
	void OnTimer(float time)
	{
		timer = time;
	}
	
	void AnimateStar()
	{
		if(starAnimate < GameModel.Instance.currentLevelRank)
		{
			SoundEffectManager.Instance.playSoundByName("04_star_ding");
			
			// Star sprite names count up from hhLvlStar_0002 for the first star.
			stars[starAnimate].StarBurstAnim("hhLvlStar_000" + (starAnimate + 2));
			
			int amountAchieved = 0;
			
			// A reward is shown only for stars newly earned this time: with an old count of 1,
			// indices 1 and 2 show 1500 and 2500, and -1 means the rank did not improve.
			if(lowestStarAchieved != -1 && starAnimate >= lowestStarAchieved)
			{
				switch(starAnimate)
				{
					case 0:
					{
						amountAchieved = 1000;
						break;
					}
					case 1:
					{
						amountAchieved = 1500;
						break;
					}
					case 2:
					{
						amountAchieved = 2500;
						break;
					}
				}
				starScores[starAnimate].SetAmount(amountAchieved);
				starScores[starAnimate].PlayScoreAnimation();
			}
			starAnimate++;
		}
		else
		{
			// This branch is reached on the call after the last earned star, or on the first call
			// when the rank is 0.
			ShowNextButton();
		}
	}
}
