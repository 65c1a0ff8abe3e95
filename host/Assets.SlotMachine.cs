using UnityEngine;

namespace Host
{
	// The slot machine window (_MainGameBehaviour.slotMachineWindowPrefab), which spends a level's
	// tokens: the machine (SlotMachineControllerBehaviour) with its three reels (Reel1..3:
	// SlotMachineReelBehaviour, each with the faces Talisman1..3 and their money Labels; Talisman3
	// is the pay line), the row of Lights that switch on while the reels spin
	// (SlotMachineLightBehaviour), and the HandleWindow beside it: the chasing LeftLights and
	// RightLights (SlotMachineHandleLightBehaviour), the Handle (SlotMachineHandleBehaviour, pulled
	// by a press on its collider) and btnCashout (SlotMachineCashoutButtonBehaviour); behind them a
	// backdrop over the screen.
	// Clips: the handle's pull starts the reels half way (StartReels); a reel spins with
	// SlotReelAnimation, whose faces passing by change (ChangeReel1, ChangeReel2) while the pay line
	// keeps the result the machine set on it, then stops with SlotReelCompleteAnimation. The reels
	// stop one after the other (spinTime 2, 2.5 and 3 s).
	public static partial class Assets
	{
		public static GameObject SlotMachineWindow;

		const int Reels = 3;
		const int MachineLights = 8;
		const int HandleLights = 4;

		static partial void RegisterSlotMachine()
		{
			SlotMachineWindow = Prefab("UI/SlotMachineWindow");
			Make.Sprite(SlotMachineWindow, "SlotMachineBackground");
			SlotMachineControllerBehaviour machine = SlotMachineWindow.AddComponent<SlotMachineControllerBehaviour>();
			// In front of the board and HUD, behind the end windows (z -250).
			machine.localX = -150;
			machine.localZ = -200;
			// A dimmed backdrop over the whole screen behind the machine takes the taps meant for
			// the rooms and the HUD's buttons while it is up.
			Make.Blocker(SlotMachineWindow, 150, 5);

			machine.reels = new SlotMachineReelBehaviour[Reels];
			for(int i = 0; i < Reels; i++)
			{
				machine.reels[i] = Reel("Reel" + (i + 1), i, (i - 1) * 300, 2f + 0.5f * i);
			}

			GameObject lights = Make.Obj("Lights", SlotMachineWindow, 0, 420, -1);
			for(int i = 0; i < MachineLights; i++)
			{
				Make.Sprite("Light" + (i + 1), lights, "hhSlotLightOff", (i - (MachineLights - 1) / 2f) * 120, 0, 0);
			}
			lights.AddComponent<SlotMachineLightBehaviour>();

			GameObject handleWindow = Make.Obj("HandleWindow", SlotMachineWindow, 650, 0, -1);
			Make.Sprite(handleWindow, "SlotHandleWindow");
			tk2dSpriteAnimation flash = Make.SpriteAnimation("SlotHandleLights",
				Make.SpriteClip("HandleLightFlash", 10, new string[] { "hhSlotLightOn", "hhSlotLightOff" }, false));
			foreach(string side in new string[] { "LeftLights", "RightLights" })
			{
				GameObject column = Make.Obj(side, handleWindow, side == "LeftLights" ? -120 : 120, 0, -1);
				for(int i = 0; i < HandleLights; i++)
				{
					Make.AnimatedSprite(Make.Obj("Light" + (i + 1), column, 0, 300 - i * 150, 0), flash, "HandleLightFlash").SetSprite("hhSlotLightOff");
				}
			}
			handleWindow.AddComponent<SlotMachineHandleLightBehaviour>();

			GameObject handle = Make.Obj("Handle", handleWindow, 0, 120, -1);
			Make.Sprite(handle, "SlotHandle");
			Make.Box(handle, 150, 350);
			Make.Anim(handle, Make.Clip("SlotHandlePullAnimation", 1f, 0.5f, "StartReels"));
			handle.AddComponent<SlotMachineHandleBehaviour>();

			GameObject cashout = Make.Obj("btnCashout", handleWindow, 0, -330, -1);
			cashout.AddComponent<SlotMachineCashoutButtonBehaviour>();
			Make.Button(cashout, "btnCashout", 250, 120, cashout, "OnCashout");
		}

		static SlotMachineReelBehaviour Reel(string name, int id, float x, float spinTime)
		{
			GameObject reel = Make.Obj(name, SlotMachineWindow, x, 50, -1);
			string[] faces = { "Talisman1", "Talisman3", "Talisman2" };
			for(int i = 0; i < faces.Length; i++)
			{
				GameObject face = Make.Sprite(faces[i], reel, "hh_talstorm01", 0, 200 - i * 200, 0).gameObject;
				Make.Text("Label", face, "", 0, -60, -1);
			}
			AnimationClip spin = Make.Clip("SlotReelAnimation", 0.3f, 0.1f, "ChangeReel1", 0.2f, "ChangeReel2");
			spin.wrapMode = WrapMode.Loop;
			Make.Anim(reel, spin, Make.Clip("SlotReelCompleteAnimation", 0.5f));
			SlotMachineReelBehaviour behaviour = reel.AddComponent<SlotMachineReelBehaviour>();
			behaviour.id = id;
			behaviour.spinTime = spinTime;
			return behaviour;
		}
	}
}
