/*
 * Drives a rain-and-lightning storm on this object's children. Play tunes the rain particles,
 * cloud tint and strike interval by tier, slides two cloud groups in and starts the rain loop.
 * Each frame, Update advances several timers, each held at -1 while idle. They chain a
 * white-then-black flash into up to five lightning strikes, and each strike is followed by its own
 * flash. Stop turns off emission and uses up the strike count, so Update slides the clouds out,
 * stops the rain audio and deactivates the clouds a second later.
 */
using UnityEngine;

public class LightningEffectBehaviour : MonoBehaviour 
{
	/// <summary>
	/// Vertical offset, in local units, that the clouds slide in from and slide out to: the top
	/// group moves up by this amount and the bottom group down.
	/// </summary>
	private float amountToMoveCloud = 2000f;
	/// <summary>
	/// Time HideClouds began, or -1 when no deactivation is pending; after timeToDisableCloud (1 s,
	/// the same as the exit tween) Update deactivates the clouds.
	/// </summary>
	private float startCloudDisableTime = -1f;
	private float timeToDisableCloud = 1f;

	/// <summary>
	/// Seconds between strikes; Play rerolls it once per call (5–15 for tier 3, 15–30 for tier 2),
	/// while tier 1 keeps the current value.
	/// </summary>
	private float timeToWaitBetweenStrikes = 0.7f;

	/// <summary>
	/// Time of the last strike, or -1 when no strike sequence is running; Update fires the next
	/// strike once timeToWaitBetweenStrikes has passed.
	/// </summary>
	private float lastStrikeTime = -1f;
				
	private ParticleSystem rainParticleSystem;
	private bool showingClouds = false;
	
	public tk2dStaticSpriteBatcher topCloudGroup;
	public tk2dStaticSpriteBatcher bottomCloudGroup;

	private Vector3 topCloudStartPosition;
	private Vector3 bottomCloudStartPosition;
	/// <summary>
	/// Strikes fired in the current sequence; ShowLightning ends the sequence and resets this to 0
	/// once the count would pass numberOfTimesToStrike.
	/// </summary>
	private int numberOfTimesStriked = 0;
	
	private int numberOfTimesToStrike = 5;
	
	private float lightningTotalTime = 0.1f;
	/// <summary>
	/// Time the lightning sprite was shown, or -1 while it is hidden; after lightningTotalTime it
	/// is hidden and flash2 starts.
	/// </summary>
	private float lightningTime = -1f;
	
	private float flash1TotalTime = 0.1f;
	private float flash2TotalTime = 0.1f;
	
	/// <summary>
	/// Flash start times, -1 while that flash is idle; PlayFlash combines them with the sprite
	/// color into a white, black, hidden cycle.
	/// </summary>
	private float startFlash1Time = -1f;
	private float startFlash2Time = -1f;

	private GameObject lightningSprite;
	private GameObject flash1;
	private GameObject flash2;
	
	private int blackFlashSpriteId;
	private int whiteFlashSpriteId;
	
	void Start ()
	{
		// Play depends on these lookups, so children named Rain, LightningSprite, Flash1 and
		// Flash2 must exist directly under this object.
		rainParticleSystem = transform.Find("Rain").gameObject.GetComponent<ParticleSystem>();
		lightningSprite = transform.Find("LightningSprite").gameObject;
		HideLightning();
		
		flash1 = transform.Find("Flash1").gameObject;
		flash1.renderer.enabled = false;
		
		flash2 = transform.Find("Flash2").gameObject;
		flash2.renderer.enabled = false;
		
		// Saved before any tween moves the clouds, because ShowClouds and HideClouds compute their
		// offsets from these positions.
		topCloudStartPosition = topCloudGroup.transform.localPosition;
		bottomCloudStartPosition = bottomCloudGroup.transform.localPosition;
		DisableClouds();	
	}

	/// <summary>
	/// GAME_OVER stops every rain loop and thunder sound whether or not the effect is playing.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener("GAME_OVER", OnGameOver);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("GAME_OVER", OnGameOver);
	}
	
	void Update () 
	{
		// Strike timer: fires the next strike, and ShowLightning itself ends the sequence after
		// the fifth strike.
		if(lastStrikeTime != -1f && (Time.time - lastStrikeTime) >= timeToWaitBetweenStrikes)
		{
			ShowLightning();
		}
	
		// Each strike stays visible for lightningTotalTime (0.1 s), then gives way to a flash2
		// cycle.
		if(lightningTime != -1f && (Time.time - lightningTime) >= lightningTotalTime)
		{
			HideLightning();
			PlayFlash(ref flash2, ref startFlash2Time);
		}
		
		// Only one flash advances per frame, so while flash1 is due, flash2 waits until a later
		// frame.
		if(startFlash1Time != -1f && (Time.time - startFlash1Time) >= flash1TotalTime)
		{
			PlayFlash(ref flash1, ref startFlash1Time);
		}
		else if(startFlash2Time != -1f && (Time.time - startFlash2Time) >= flash2TotalTime)
		{
			PlayFlash(ref flash2, ref startFlash2Time);
		}
		
		//make the clouds stop when the particle system has stopped
		if(showingClouds && !rainParticleSystem.enableEmission)
		{
			// Within this class, emission is switched off only by Stop; HideClouds clears
			// showingClouds, so this branch runs once per Stop.
			HideClouds();
		}
		else if(!showingClouds && startCloudDisableTime != -1f && (Time.time - startCloudDisableTime) >= timeToDisableCloud)
		{
			// Reached one second after HideClouds, when the exit tween has finished.
			DisableClouds ();
		}
	}

	/// <summary>
	/// Tier used to pick the rain and thunder sounds; Play's switch reads its own parameter
	/// instead, so callers set this property before Play, as TalismanLightning does.
	/// </summary>
	private TalismanVO.TIER _effectTier;
	
	public TalismanVO.TIER effectTier
	{
		get
		{
			return _effectTier;
		}
		
		set
		{
			_effectTier = value;
		}
	}
	
	/// <summary>
	/// Tier 1 and any unlisted tier start no flash, so no strikes begin. Tiers 2 and 3 start
	/// flash1, and its end triggers the first strike. Example for tier 2 at t=0: flash1 is white
	/// until about 0.1, black until about 0.2, then strike one appears. It hides near 0.3 as flash2
	/// starts, and the next strike comes 15–30 s after the first.
	/// </summary>
	public void Play(TalismanVO.TIER effectTier)
	{
		//change params based on set
		switch (effectTier)
		{
		case TalismanVO.TIER.TIER_3:
			rainParticleSystem.emissionRate = 1000;
			rainParticleSystem.startSize = 50;
			rainParticleSystem.startSpeed = 6000;
			rainParticleSystem.startLifetime = 0.75f;
			rainParticleSystem.transform.eulerAngles = new Vector3(75f, 270f, 270f);
			
			lightningSprite.GetComponent<tk2dSprite>().SetSprite("lightning2");
			timeToWaitBetweenStrikes = Random.Range(5f, 15f);

			PlayFlash(ref flash1, ref startFlash1Time);	
			
			// Both groups are indexed by the bottom group's count, so the top group needs at least
			// as many batched sprites.
			for(int x = 0; x < bottomCloudGroup.batchedSprites.Length; x++)
			{
				bottomCloudGroup.batchedSprites[x].color = new Color(0.13f, 0.09f, 0.23f, 1f);
				topCloudGroup.batchedSprites[x].color = new Color(0.13f, 0.09f, 0.23f, 1f);
			}
			break;
		case TalismanVO.TIER.TIER_2:
			rainParticleSystem.emissionRate = 500;
			rainParticleSystem.startSize = 25;
			rainParticleSystem.startSpeed = 3000;
			rainParticleSystem.startLifetime = 1f;
			rainParticleSystem.transform.eulerAngles = new Vector3(80f, 270f, 270f);
			
			lightningSprite.GetComponent<tk2dSprite>().SetSprite("lightning1");
			timeToWaitBetweenStrikes = Random.Range(15f, 30f);

			PlayFlash(ref flash1, ref startFlash1Time);

			for(int x = 0; x < bottomCloudGroup.batchedSprites.Length; x++)
			{
				bottomCloudGroup.batchedSprites[x].color = new Color(0.2f, 0.13f, 0.33f, 1f);
				topCloudGroup.batchedSprites[x].color = new Color(0.2f, 0.13f, 0.33f, 1f);
			}
			break;
		case TalismanVO.TIER.TIER_1:
		default:
			rainParticleSystem.emissionRate = 100;
			rainParticleSystem.startSize = 15;
			rainParticleSystem.startSpeed = 2000;
			rainParticleSystem.startLifetime = 1.25f;
			rainParticleSystem.transform.eulerAngles = new Vector3(80f, 270f, 270f);

			for(int x = 0; x < bottomCloudGroup.batchedSprites.Length; x++)
			{
				bottomCloudGroup.batchedSprites[x].color = new Color(0.35f, 0.23f, 0.58f, 1f);
				topCloudGroup.batchedSprites[x].color = new Color(0.35f, 0.23f, 0.58f, 1f);
			}
			break;
		}
		
		// Rebuilds the static batches so the new sprite colors appear.
		bottomCloudGroup.Build();
		topCloudGroup.Build();

		PlayRainLoop();

		rainParticleSystem.Play();
		rainParticleSystem.enableEmission = true;

		ShowClouds();
	}
	
	/// <summary>
	/// Hides nothing directly. Cutting emission lets Update slide the clouds out, and setting the
	/// count to the maximum makes the next ShowLightning call end the sequence instead of striking.
	/// </summary>
	public void Stop()
	{
		rainParticleSystem.enableEmission = false;
		numberOfTimesStriked = numberOfTimesToStrike;
	}
	
	private void ShowClouds()
	{
		showingClouds = true;
		
		topCloudGroup.gameObject.SetActive(true);
		bottomCloudGroup.gameObject.SetActive(true);
		
		//set these ofscreen so we can bring them in
		Vector3 topNewPos = topCloudGroup.transform.localPosition;
		Vector3 bottomNewPos = bottomCloudGroup.transform.localPosition;
		topNewPos.y = topCloudStartPosition.y + amountToMoveCloud;
		bottomNewPos.y = bottomCloudStartPosition.y - amountToMoveCloud;
		
		topCloudGroup.transform.localPosition = topNewPos;
		bottomCloudGroup.transform.localPosition = bottomNewPos;
		
		//then animate back to center
		topCloudGroup.gameObject.MoveTo(topCloudStartPosition, 1f, iTween.EaseType.easeOutCubic, true);
		bottomCloudGroup.gameObject.MoveTo(bottomCloudStartPosition, 1f, iTween.EaseType.easeOutCubic, true);
	}
	
	private void HideClouds()
	{
		showingClouds = false;
		// Starts the 1-second countdown that Update uses to deactivate the clouds after this
		// tween.
		startCloudDisableTime = Time.time;
		
		//animate away before disabling
		Vector3 topNewPos = topCloudGroup.transform.localPosition;
		Vector3 bottomNewPos = bottomCloudGroup.transform.localPosition;
		topNewPos.y = topCloudStartPosition.y + amountToMoveCloud;
		bottomNewPos.y = bottomCloudStartPosition.y - amountToMoveCloud;
		
		topCloudGroup.gameObject.MoveTo(topNewPos, 1f, iTween.EaseType.easeInCubic, true);
		bottomCloudGroup.gameObject.MoveTo(bottomNewPos, 1f, iTween.EaseType.easeInCubic, true);

		//stop audio
		SoundEffectManager.Instance.stopSoundByName("30_rainloop1");
		SoundEffectManager.Instance.stopSoundByName("30_rainloop2");
		SoundEffectManager.Instance.stopSoundByName("30_rainloop3");
	}
	
	private void DisableClouds()
	{
		startCloudDisableTime = -1f;
		topCloudGroup.gameObject.SetActive(false);
		bottomCloudGroup.gameObject.SetActive(false);
	}
	
	private void ShowLightning()
	{
		// Incremented before the check, so with a limit of 5 the sixth call resets the sequence
		// rather than striking.
		numberOfTimesStriked++;
		if(numberOfTimesStriked <= numberOfTimesToStrike)
		{
			lastStrikeTime = Time.time;
			lightningTime = Time.time;
			lightningSprite.renderer.enabled = true;
			
			PlayThunderSound();
		
			//switch up the lightning direction
			lightningSprite.GetComponent<tk2dSprite>().scale = new Vector3(-lightningSprite.GetComponent<tk2dSprite>().scale.x, 1f, 1f);
		}
		else
		{
			lastStrikeTime = -1f;
			numberOfTimesStriked = 0;
		}
	}
	
	private void HideLightning()
	{
		lightningTime = -1f;
		lightningSprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Each call moves one step: idle (-1) turns the sprite white and visible, white turns it black
	/// and restarts the timer, and black hides it and marks it idle. Update calls this after each
	/// 0.1 s duration, so a full cycle lasts about 0.2 s. Finishing flash1 starts the first strike.
	/// The ref parameters let one method update either flash's timer.
	/// </summary>
	private void PlayFlash(ref GameObject flashSprite, ref float flashStartTime)
	{
		if(flashStartTime == -1f)
		{
			flashSprite.GetComponent<tk2dSprite>().color = Color.white;
			flashSprite.renderer.enabled = true;

			flashStartTime = Time.time;
		}
		else if(flashSprite.GetComponent<tk2dSprite>().color == Color.white)
		{
			flashSprite.GetComponent<tk2dSprite>().color = Color.black;
			flashSprite.renderer.enabled = true;

			flashStartTime = Time.time;
		}
		else
		{
			flashSprite.renderer.enabled = false;
			flashStartTime = -1f;
			
			if(flashSprite == flash1)
			{
				ShowLightning();
			}
		}
	}

	/**
	 * play the sound corresponding with this effect level
	 */
	private void PlayRainLoop()
	{
		// Unlisted tiers start no loop.
		switch (_effectTier)
		{
		case TalismanVO.TIER.TIER_1:
			SoundEffectManager.Instance.playSoundByName("30_rainloop1");
			break;
		case TalismanVO.TIER.TIER_2:
			SoundEffectManager.Instance.playSoundByName("30_rainloop2");
			break;
		case TalismanVO.TIER.TIER_3:
			SoundEffectManager.Instance.playSoundByName("30_rainloop3");
			break;
		}
	}

	/**
	 * play the thunder crackle corresponding with this level
	 */
	private void PlayThunderSound()
	{
		switch (_effectTier)
		{
		case TalismanVO.TIER.TIER_1:
			SoundEffectManager.Instance.playSoundByName("30_thunder");
			break;
		case TalismanVO.TIER.TIER_2:
			SoundEffectManager.Instance.playSoundByName("30_thunder2");
			break;
		case TalismanVO.TIER.TIER_3:
			SoundEffectManager.Instance.playSoundByName("32_thunder3");
			break;
		}
	}

	/// <summary>
	/// Stops all three loops and all three thunder sounds regardless of tier.
	/// </summary>
	private void OnGameOver()
	{
		//stop audio
		SoundEffectManager.Instance.stopSoundByName("30_rainloop1");
		SoundEffectManager.Instance.stopSoundByName("30_rainloop2");
		SoundEffectManager.Instance.stopSoundByName("30_rainloop3");

		SoundEffectManager.Instance.stopSoundByName("30_thunder");
		SoundEffectManager.Instance.stopSoundByName("30_thunder2");
		SoundEffectManager.Instance.stopSoundByName("32_thunder3");
	}
}
