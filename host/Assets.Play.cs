using UnityEngine;

namespace Host
{
	// What a cleared floor drops: the token (ScoreManager loads "Token" for each guest that drops
	// one). It bursts out, bounces, twinkles, and at the end of its bounce flies to the HUD's token
	// icon (TokenBehaviour), where it counts.
	public static partial class Assets
	{
		static void RegisterPlay()
		{
			GameObject token = Prefab("Token");
			token.transform.localPosition = new Vector3(0, 0, 500);
			Make.Sprite("Burst", token, "TokenBurst", 0, 0, 1);
			Animation burst = Make.Anim(token, Make.Clip("TokenBurst", 0.4f, 0.4f, "RemoveBurst"));
			burst.playAutomatically = true;
			token.AddComponent<TokenBurstAnimationBehaviour>();

			GameObject coin = Make.Obj("TokenBounce", token);
			Animation bounce = Make.Anim(coin, Make.Clip("TokenBounce", 0.8f, 0.8f, "BounceAnimationComplete"));
			bounce.playAutomatically = true;
			coin.AddComponent<TokenBehaviour>();

			GameObject sprite = Make.Obj("Coin", coin);
			Make.Sprite(sprite, "TokenGame_0001");
			AnimationClip twinkle = Make.Clip("TokenGameTwinkle", 27f / 30f);
			twinkle.frameRate = 30;
			twinkle.wrapMode = WrapMode.Loop;
			Animation twinkling = Make.Anim(sprite, twinkle);
			twinkling.playAutomatically = true;
			sprite.AddComponent<TokenTwinkleAnimationBehaviour>();
		}
	}
}
