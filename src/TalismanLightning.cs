/*
 * Runs the lightning talisman. Activation marks it active, sets the tier on the loaded
 * LightningEffects behaviour, starts it and broadcasts APPLY. Any COMPLETE broadcast calls
 * Deactivate, which stops the effect and clears the active flags, while the effect winds down its
 * own clouds and audio.
 */
using UnityEngine;

public class TalismanLightning : BaseTalismanBehaviour
{
	//talisman params
	GameObject effectContainer;

	private void Awake()
	{
		Messenger.AddListener("COMPLETE", Deactivate);
		
		activated = false;

		effectContainer = AssetLoaderUtil.LoadGameObject("TalismanEffects/LightningEffects");
		effectContainer.transform.parent = this.transform;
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
		// Repeat activations while active are ignored.
		if(!activated)
		{
			activated = true;
			
			GameModel.Instance.talismanActive = true;
			
			PlayAnimation(effectTier);
			Messenger.Broadcast("APPLY", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	public override void Deactivate()
	{
		StopAnimation();
		activated = false;
		GameModel.Instance.talismanActive = false;
	}

	protected override void PlayAnimation(TalismanVO.TIER effectTier)
	{
		// Set before Play because the effect picks its sounds from this property, not from Play's
		// argument.
		effectContainer.GetComponent<LightningEffectBehaviour>().effectTier = effectTier;
		effectContainer.GetComponent<LightningEffectBehaviour>().Play(effectTier);
	}
	
	protected override void StopAnimation()
	{
		effectContainer.GetComponent<LightningEffectBehaviour>().Stop();
	}
}
