/*
 * Runs the possession talisman. Activation marks it active, plays a tier-specific soul-swap sound,
 * shows and plays the possession effect, blocks colliders and then announces the event start.
 * Deactivate runs on any COMPLETE broadcast, such as the one PossessionEffectBehaviour sends. It
 * announces the event end, stops and hides the effect, unblocks colliders and clears the active
 * flags.
 */
using UnityEngine;

public class TalismanPossession : BaseTalismanBehaviour
{
	//talisman params
	GameObject effectContainer;

	private void Awake()
	{
		Messenger.AddListener("COMPLETE", Deactivate);
		
		activated = false;

		effectContainer = AssetLoaderUtil.LoadGameObject("TalismanEffects/PossessionEffects");
		effectContainer.transform.parent = this.transform;
		// Kept inactive until PlayAnimation shows it; StopAnimation hides it again.
		effectContainer.SetActive(false);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("COMPLETE", Deactivate);
	}
	
	protected override void doActivate(TalismanVO.TIER effectTier)
	{
		if(!activated)
		{
			activated = true;
			
			GameModel.Instance.talismanActive = true;
			
			PlayAnimation(effectTier);
			Messenger.Broadcast("TALISMAN_EVENT_START", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	public override void Deactivate()
	{
		Messenger.Broadcast("TALISMAN_EVENT_END", MessengerMode.DONT_REQUIRE_LISTENER);
		
		StopAnimation();
		activated = false;
		GameModel.Instance.talismanActive = false;
	}
	
	protected override void PlayAnimation(TalismanVO.TIER effectTier)
	{
		switch(effectTier)
		{
		case TalismanVO.TIER.TIER_1:
			SoundEffectManager.Instance.playSoundByName("33_soul_swap_1");
			break;
		case TalismanVO.TIER.TIER_2:
			SoundEffectManager.Instance.playSoundByName("33_soul_swap_2");
			break;
		case TalismanVO.TIER.TIER_3:
			SoundEffectManager.Instance.playSoundByName("33_soul_swap_3");
			break;
		}
		
		effectContainer.SetActive(true);
		effectContainer.GetComponent<PossessionEffectBehaviour>().Play();
		// Colliders stay blocked until StopAnimation broadcasts UNBLOCK_COLLIDERS.
		Messenger.Broadcast("BLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	protected override void StopAnimation()
	{
		effectContainer.GetComponent<PossessionEffectBehaviour>().Stop();
		effectContainer.SetActive(false);
		Messenger.Broadcast("UNBLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
