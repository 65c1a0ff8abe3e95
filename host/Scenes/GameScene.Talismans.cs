using UnityEngine;

namespace Host
{
	// The scare meter (TerrometerBehaviour on SpookMeter), on the right of the screen under UI's
	// MiddleRightAnchor: the picked talisman's icon with the count owned, its flash, three tier
	// bars and a skull button for each tier (TalismanRank1..3, TerrometerSkullButton) with its
	// label, glows, burst, sparkles, price label and confirm / purchase / cancel buttons. A
	// blocker over the meter takes its taps during the level intro (UIColliderClickBlockBehaviour),
	// and a screen-wide one in front of the board takes the board's taps while a talisman plays
	// (TransparentColliderManager).
	public static partial class GameScene
	{
		// For the other parts: the meter and the anchor it hangs from (the talisman tutorial looks
		// for SpookMeter/TalismanRank1 three parents up from its screen).
		public static GameObject MiddleRight;
		public static GameObject SpookMeter;

		// Each bar is BarHeight high; empty it sits BarHeight below its place (BarY), full at it.
		public const float BarHeight = 200;
		public static readonly float[] BarY = { -200, 0, 200 };

		static partial void BuildTalismans()
		{
			MiddleRight = Shared.Anchor("MiddleRightAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleRight, Camera, UI);
			SpookMeter = Make.Obj("SpookMeter", MiddleRight, -160, 0, -20);
			TerrometerBehaviour meter = SpookMeter.AddComponent<TerrometerBehaviour>();
			meter.meterFrame = Make.Sprite("MeterFrame", SpookMeter, "TerrometerFrame", 0, 0, 2);

			meter.tier1Bar = Bar("Tier1Bar", 0);
			meter.tier2Bar = Bar("Tier2Bar", 1);
			meter.tier3Bar = Bar("Tier3Bar", 2);

			TalismanIcon talismanIcon = Make.TalismanIcon(SpookMeter, 420, 60, -60);
			meter.talismanIcon = talismanIcon;
			meter.talismanBackDrop = talismanIcon.background;
			meter.talismanShade = talismanIcon.shade;
			meter.talismanHighlight = talismanIcon.highlight;

			GameObject flash = Make.Sprite("TalismanFlash", SpookMeter, "TalismanFlash", 0, 420, -3).gameObject;
			Make.Anim(flash, Make.Clip("TalismanFlashAnimation", 0.5f));
			meter.talismanFlash = flash;

			meter.tierButtons = new GameObject[3];
			for(int i = 0; i < 3; i++)
			{
				meter.tierButtons[i] = Skull(i);
			}

			// Over the meter, in front of the skulls: on from the start (the intro's BLOCK_UI),
			// off on UNBLOCK_UI.
			GameObject uiBlocker = Make.Obj("UIClickBlocker", SpookMeter, -60, 0, -30);
			Make.Box(uiBlocker, 320, 900);
			uiBlocker.AddComponent<UIColliderClickBlockBehaviour>();

			// The whole screen, behind the HUD and in front of the board; off until BLOCK_COLLIDERS.
			GameObject blocker = Make.Obj("TransparentCollider", UI, Shared.ResolutionWidth / 2f, Shared.ResolutionHeight / 2f, 1000);
			Make.Box(blocker, Shared.ResolutionWidth, Shared.ResolutionHeight).enabled = false;
			blocker.AddComponent<TransparentColliderManager>();
		}

		// A tier bar: a sprite with a size (TerrometerBehaviour reads the renderer's height).
		static GameObject Bar(string name, int tier)
		{
			tk2dSprite bar = Make.Sprite(name, SpookMeter, "TerrometerBar" + (tier + 1), 0, BarY[tier], 1);
			bar.GetComponent<Renderer>().localBounds = new Bounds(Vector3.zero, new Vector3(60, BarHeight, 0));
			return bar.gameObject;
		}

		// A tier's skull button, left of its bar's top: its collider and clips (the state machine
		// of TerrometerSkullButton moves on at their ends), and its parts.
		static GameObject Skull(int tier)
		{
			GameObject go = Make.Obj("TalismanRank" + (tier + 1), SpookMeter, -140, BarY[tier] + BarHeight / 2, -5);
			Make.Box(go, 120, 120);
			Make.Anim(go,
				Make.Clip("SkullButtonStart", 0.5f, 0.5f, "StartAnimationComplete"),
				Make.Clip("SkullButtonPulseLoop", 1f),
				Make.Clip("SkullButtonClick", 0.3f, 0.3f, "ShowConfirmAnimationComplete"),
				Make.Clip("SkullButtonClickLoop", 1f),
				Make.Clip("SkullButtonClickConfirm", 0.5f, 0.5f, "OnClickConfirmComplete"),
				Make.Clip("SkullButtonClickCancel", 0.3f, 0.3f, "OnClickCancelComplete"),
				Make.Clip("SkullButtonEmpty", 0.3f, 0.3f, "OnSkullButtonEmptyComplete"));
			go.animation["SkullButtonPulseLoop"].wrapMode = WrapMode.Loop;
			go.animation["SkullButtonClickLoop"].wrapMode = WrapMode.Loop;

			TerrometerSkullButton skull = go.AddComponent<TerrometerSkullButton>();
			skull.tier = (TalismanVO.TIER)tier;
			skull.skullSpritePurpleGlow = Animatable(Make.Sprite("PurpleGlow", go, "SkullGlowPurple", 0, 0, 3));
			skull.skullSpriteGreenGlow = Animatable(Make.Sprite("GreenGlow", go, "SkullGlowGreen", 0, 0, 3));
			skull.skullSprite = Animatable(Make.Sprite("Skull", go, "SkullButton", 0, 0, 2));
			skull.skullWhiteOverlay = Animatable(Make.Sprite("WhiteOverlay", go, "SkullButtonWhite", 0, 0, 1)).gameObject;
			skull.skullLabel = Make.Text("txtTier", go, "", 0, -10, 0);
			skull.skullLabel.gameObject.AddComponent<AnimatableText>();

			GameObject burst = Make.Sprite("BurstGroup", go, "SkullBurst", 0, 0, 4).gameObject;
			Make.Anim(burst, Make.Clip("TerrometerSkullBurstSpin", 1f, 1f, "AnimationComplete"));
			burst.AddComponent<TerrometerBurstBehaviour>();
			skull.burstGroup = burst;
			GameObject sparkles = Make.Sprite("Sparkles", go, "SkullSparkles", 0, 0, -1).gameObject;
			Make.Anim(sparkles, Make.Clip("SkullSparkleAnimation", 1f)).clip.wrapMode = WrapMode.Loop;
			skull.sparkleAnimationParent = sparkles;

			GameObject money = Make.Obj("MoneyLabel", go, -130, 0, -1);
			Make.Sprite(money, "BooBucksCoinSmall");
			TerrometerMoneyLabelBehaviour moneyLabel = money.AddComponent<TerrometerMoneyLabelBehaviour>();
			moneyLabel.valueField = Make.Text("txtValue", money, "", 0, -40, -1);
			skull.moneyLabel = moneyLabel;

			skull.confirmButton = ConfirmationButton("btnConfirm", go, TerrometerConfirmationButton.TYPE.CONFIRM, 50);
			skull.purchaseButton = ConfirmationButton("btnPurchase", go, TerrometerConfirmationButton.TYPE.PURCHASE, 50);
			skull.cancelButton = ConfirmationButton("btnCancel", go, TerrometerConfirmationButton.TYPE.CANCEL, -50);
			return go;
		}

		static tk2dSprite Animatable(tk2dSprite sprite)
		{
			sprite.gameObject.AddComponent<AnimatableSprite>();
			return sprite;
		}

		// Its collider is off until the skull's click clip ends (ShowConfirmAnimationComplete).
		static GameObject ConfirmationButton(string name, GameObject skull, TerrometerConfirmationButton.TYPE type, float y)
		{
			GameObject go = Animatable(Make.Sprite(name, skull, name, -260, y, -2)).gameObject;
			Make.Box(go, 200, 90).enabled = false;
			go.AddComponent<TerrometerConfirmationButton>().buttonType = type;
			return go;
		}
	}
}
