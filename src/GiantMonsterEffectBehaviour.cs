/*
 * Runs one pass of a giant monster across the screen. Play places it left of the view, starts its
 * animation and tweens it to the right. When the tween ends, OnMoveComplete hides and deactivates
 * it, broadcasts COMPLETE and rechecks scores. Each Stomp call counts the stomp, plays
 * tier-specific stomp and roar sounds and broadcasts EFFECT_STOMP. A GAME_OVER listener, held only
 * while the object is enabled, stops every sound the class plays.
 */
using UnityEngine;

public class GiantMonsterEffectBehaviour : MonoBehaviour
{
	public static float STOMP_SPEED = 0.1f;
	public static float STOMP_DISTANCE = -100;
	public static iTween.EaseType STOMP_EASE = iTween.EaseType.spring;
	
	public float speed = 7.5f;
	public float stompSpeed = 0.1f;
	public float stompDistance = -100;
	public float startPosition = 1.5f;
	public float endDistance = 2f;
	
	public GameObject[] monsterParts;
	
	private int numStomps = 0;
	
		
	private TalismanVO.TIER _effectTier;
	
	private void OnEnable()
	{
		// The static copies take the inspector values of whichever instance was enabled last.
		STOMP_SPEED = stompSpeed;
		STOMP_DISTANCE = stompDistance;
		Messenger.AddListener("GAME_OVER", OnGameOver);
	}
	
	private void OnDisable()
	{
		Messenger.RemoveListener("GAME_OVER", OnGameOver);
	}
	
	void Update()
	{
	}
	
	public void Play()
	{
		// Resetting the count makes the roars fall again on the first and fourth stomps of this
		// pass.
		numStomps = 0;
		Show();
		
		Vector3 newPos = this.transform.position;
		
		// With a resolution width of 1024 and endDistance 2 the target x is 2048. Show has placed
		// it at -1536, with startPosition 1.5.
		newPos.x = Camera.main.gameObject.GetComponent<ScaledTk2dCamera>().resolution.x * endDistance;
		
		// OnMoveComplete runs when the tween ends. Stop hides the monster without it, so no
		// COMPLETE is broadcast.
		this.gameObject.MoveTo(newPos, speed, iTween.EaseType.linear, "OnMoveComplete");
	}
	
	public void Stop()
	{
		// Don't complete so just stop and hide.
		Hide();
	}
	
	// place and show the GiantMonster
	private void Show()
	{
		Vector3 position = this.transform.position;
		
		position.x = -Camera.main.gameObject.GetComponent<ScaledTk2dCamera>().resolution.x * startPosition;
		
		this.transform.position = position;
		this.animation.Play();
	}
	
	// hide the GiantMonster
	private void Hide()
	{
		Vector3 position = this.transform.position;
		
		position.x = -Camera.main.gameObject.GetComponent<ScaledTk2dCamera>().resolution.x;
		
		this.transform.position = position;
		this.animation.Stop();
		// Deactivating runs OnDisable, which drops the GAME_OVER listener until the object is
		// enabled again.
		this.gameObject.SetActive(false);
	}
    
	// when the GiantMonster has completed it's movement
	private void OnMoveComplete()
	{
		Hide();

		Messenger.Broadcast("COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);

		// check scores
		ScoreManager.CheckAllScores();
	}
	
    // called when the GiantMonster stomps.
    public void Stomp()
	{
		numStomps++;
		
		// play sounds according to the tier and the currently playing clip
		switch (effectTier)
		{
			case TalismanVO.TIER.TIER_1:
				PlayTier1Sounds();
				break;
			case TalismanVO.TIER.TIER_2:
				PlayTier2Sounds();
				break;
			case TalismanVO.TIER.TIER_3:
				PlayTier3Sounds();
				break;
		}
		
		
		// Broadcast on every stomp, even for a tier that matches no case and plays no sound.
		Messenger.Broadcast("EFFECT_STOMP", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void PlayTier1Sounds()
	{
		if (numStomps % 2 == 0)
		{
			// The second argument grows by 0.2 per stomp: -0.7 on the first, -0.1 on the fourth,
			// 0.1 on the sixth.
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_1", numStomps * 0.2f + -0.9f);
		}
		else
		{
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_1", numStomps * 0.2f + -0.9f);
		}
		
		if (numStomps == 4)
		{
			// Tier 1 roars on stomps 1 and 4, passing 3 and 0.5 as extra arguments. Tier 2 plays
			// the same clip with none, and tier 3 uses the second roar clip.
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_1", 3, 0.5f);
		}
		else if(numStomps == 1)
		{
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_1", 3, 0.5f);
		}
	}
	
	private void PlayTier2Sounds()
	{
		if (numStomps % 2 == 0)
		{
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_2", numStomps * 0.2f + -0.9f);
		}
		else
		{
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_2", numStomps * 0.2f + -0.9f);
		}
		
		if (numStomps == 4)
		{
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_1");
		}
		else if(numStomps == 1)
		{
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_1");
		}
	}
	
	private void PlayTier3Sounds()
	{
		if (numStomps % 2 == 0)
		{
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_3", numStomps * 0.2f + -0.9f);
		}
		else
		{
			SoundEffectManager.Instance.playSoundByName("28_stomps_for_monster_3", numStomps * 0.2f + -0.9f);
		}
		
		if (numStomps == 4)
		{
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_2");
		}
		else if(numStomps == 1)
		{
			SoundEffectManager.Instance.playSoundByName("28_monster_roar_2");
		}
	}
	
	/// <summary>
	/// Set this before stomps begin, since Stomp reads it to choose the sound set.
	/// </summary>
	public TalismanVO.TIER effectTier
	{
		get { return _effectTier; }
		set { _effectTier = value; }
	}
	
	private void OnGameOver()
	{
		SoundEffectManager.Instance.stopSoundByName("28_monster_roar_1");
		SoundEffectManager.Instance.stopSoundByName("28_monster_roar_2");
		SoundEffectManager.Instance.stopSoundByName("28_stomps_for_monster_1");
		SoundEffectManager.Instance.stopSoundByName("28_stomps_for_monster_2");
		SoundEffectManager.Instance.stopSoundByName("28_stomps_for_monster_3");
	}
}
