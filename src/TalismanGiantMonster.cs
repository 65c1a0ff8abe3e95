/*
 * Runs the giant-monster talisman. Activation marks the talisman active, blocks colliders,
 * announces the event start, enables the container for the requested tier and plays its effect,
 * then broadcasts APPLY. A COMPLETE broadcast calls Deactivate, which announces the event end,
 * unblocks colliders, rechecks scores and clears the active flags. Awake loads the three effect
 * containers once and keeps them inactive under this object.
 */
using UnityEngine;

public class TalismanGiantMonster : BaseTalismanBehaviour
{
	//talisman params
	GameObject effectTier1Container;
	GameObject effectTier2Container;
	GameObject effectTier3Container;
	
	private void Awake()
	{
		// Any COMPLETE broadcast deactivates this talisman, including the one
		// PossessionEffectBehaviour sends, whether or not this talisman is active.
		Messenger.AddListener("COMPLETE", Deactivate);

		activated = false;

		effectTier1Container = AssetLoaderUtil.LoadGameObject("TalismanEffects/MonsterEffectTier1");
		effectTier1Container.transform.parent = this.transform;
		effectTier1Container.SetActive(false);

		effectTier2Container = AssetLoaderUtil.LoadGameObject("TalismanEffects/MonsterEffectTier2");
		effectTier2Container.transform.parent = this.transform;
		effectTier2Container.SetActive(false);
		
		// Tier 3 loads the MonsterEffect asset, which has no tier suffix.
		effectTier3Container = AssetLoaderUtil.LoadGameObject("TalismanEffects/MonsterEffect");
		effectTier3Container.transform.parent = this.transform;
		effectTier3Container.SetActive(false);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("COMPLETE", Deactivate);
	}

	private void Update()
	{
	}

	protected override void doActivate(TalismanVO.TIER effectTier)
	{
		// A repeat activation while already active is ignored.
		if(!activated)
		{
			GameModel.Instance.talismanActive = true;
			activated = true;
		
			Messenger.Broadcast("BLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger.Broadcast("TALISMAN_EVENT_START", MessengerMode.DONT_REQUIRE_LISTENER);

			PlayAnimation(effectTier);
			Messenger.Broadcast("APPLY", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	public override void Deactivate()
	{
		//unblock all the tiles and colliders we've set to false
		Messenger.Broadcast("TALISMAN_EVENT_END", MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger.Broadcast("UNBLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER);
		
		ScoreManager.CheckAllScores();
		
		GameModel.Instance.talismanActive = false;
		activated = false;
	}

	protected override void PlayAnimation(TalismanVO.TIER effectTier)
	{
		// Unlisted tiers enable no container and play nothing.
		switch(effectTier)
		{
		case TalismanVO.TIER.TIER_1:
			effectTier1Container.SetActive(true);
			effectTier1Container.GetComponent<GiantMonsterEffectBehaviour>().effectTier = effectTier;
			effectTier1Container.GetComponent<GiantMonsterEffectBehaviour>().Play();
			break;
		case TalismanVO.TIER.TIER_2:
			effectTier2Container.SetActive(true);
			effectTier2Container.GetComponent<GiantMonsterEffectBehaviour>().effectTier = effectTier;
			effectTier2Container.GetComponent<GiantMonsterEffectBehaviour>().Play();
			break;
		case TalismanVO.TIER.TIER_3:
			effectTier3Container.SetActive(true);
			effectTier3Container.GetComponent<GiantMonsterEffectBehaviour>().effectTier = effectTier;
			effectTier3Container.GetComponent<GiantMonsterEffectBehaviour>().Play();
			break;
		}
	}	

	protected override void StopAnimation()
	{
	
	}
}
