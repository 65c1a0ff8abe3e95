using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The menu's moving scenery behind the screens: sky, moon (a random phase), drifting clouds and
	// fog, lightning flashes, bats opening on the eaves, a silhouette passing a window (a new
	// character each pass) and a guest walking up to the hotel who takes fright and runs. The wind objects and the flying bats that MainMenuScreenBehaviour
	// plays are built with the menu screen (MainMenuScene.cs).
	public static partial class MainMenuScene
	{
		static partial void BuildScenery()
		{
			GameObject background = Make.Obj("Background", MiddleCenter, 0, 0, 500);
			Make.Sprite("Sky", background, "MenuSky", 0, 0, 100);
			BuildMoon(background);
			BuildClouds(background);
			BuildFog(background);
			BuildLightning(background);
			BuildHangingBats(background);
			BuildBackgroundCharacter(background);
			BuildGuestMan(background);
		}

		// Four phases stacked; MoonBehaviour hides those past a random count.
		static void BuildMoon(GameObject background)
		{
			GameObject moon = Make.Obj("Moon", background, 600, 500, 50);
			tk2dSprite[] phases = new tk2dSprite[4];
			for(int i = 0; i < phases.Length; i++)
			{
				phases[i] = Make.Sprite("MoonPhase" + (i + 1), moon, "MenuMoonPhase" + (i + 1), 0, 0, -i);
			}
			moon.AddComponent<MoonBehaviour>().moonPhases = phases;
		}

		// Clouds on one looping clip (CloudTween), each started at another point of it.
		static void BuildClouds(GameObject background)
		{
			float[] starts = { 0f, 20f, 40f };
			for(int i = 0; i < starts.Length; i++)
			{
				GameObject cloud = Make.Obj("Cloud" + (i + 1), background, -600 + 600 * i, 350 + 60 * i, 40);
				Make.Sprite(cloud, "MenuCloud" + (i + 1));
				AnimationClip clip = Make.Clip("CloudTween", 60f);
				clip.wrapMode = WrapMode.Loop;
				Make.Anim(cloud, clip).playAutomatically = true;
				cloud.AddComponent<CloudBehaviour>().startTime = starts[i];
			}
		}

		// Fog banks crossing the bottom of the screen (FogBehaviour moves them with iTween).
		static void BuildFog(GameObject background)
		{
			for(int i = 0; i < 3; i++)
			{
				GameObject fog = Make.Obj("Fog" + (i + 1), background, 0, -500 + 80 * i, -20 - i);
				Make.Sprite(fog, "MenuFog" + (i + 1));
				fog.AddComponent<FogBehaviour>();
			}
		}

		// Two bolts; MainMenuLightningBehaviour flashes one now and then.
		static void BuildLightning(GameObject background)
		{
			GameObject lightning = Make.Obj("Lightning", background, 0, 400, 30);
			List<Animation> bolts = new List<Animation>();
			for(int i = 0; i < 2; i++)
			{
				GameObject bolt = Make.Obj("Bolt" + (i + 1), lightning, -400 + 800 * i, 0, 0);
				Make.Sprite(bolt, "MenuLightning" + (i + 1));
				bolts.Add(Make.Anim(bolt, Make.Clip("MenuLightningFlash", 0.5f)));
			}
			lightning.AddComponent<MainMenuLightningBehaviour>().lightningBolts = bolts;
		}

		// Bats hanging from the eaves; BatBehaviour opens one every few seconds (BatOpen) and
		// closes it again (BatClose).
		static void BuildHangingBats(GameObject background)
		{
			tk2dSpriteAnimation library = Make.SpriteAnimation("MenuBatAnimation",
				Make.SpriteClip("BatClose", 12, new string[] { "batOpen03", "batOpen02", "batClosed" }, false),
				Make.SpriteClip("BatOpen", 12, new string[] { "batClosed", "batOpen02", "batOpen03" }, false));
			GameObject eaves = Make.Obj("HangingBats", background, 0, 200, 20);
			BatBehaviour behaviour = eaves.AddComponent<BatBehaviour>();
			for(int i = 0; i < 3; i++)
			{
				GameObject bat = Make.Obj("Bat" + (i + 1), eaves, -300 + 300 * i, 0, 0);
				tk2dAnimatedSprite sprite = Make.AnimatedSprite(bat, library, "BatClose");
				sprite.SetSprite("batClosed");
				behaviour.bats.Add(sprite);
			}
		}

		// A silhouette passing behind a window: its clip loops, and at the start of each pass
		// SetRandomCharacter picks a witch, banshee or ghost for the sprite, or shows the second
		// character instead.
		static void BuildBackgroundCharacter(GameObject background)
		{
			GameObject parent = Make.Obj("BackgroundCharacter", background, -300, -100, 10);
			tk2dSprite character = Make.Sprite("Character", parent, "silhouetteWitch01");
			GameObject character2 = Make.Off("Character2", parent);
			Make.Sprite(character2, "silhouetteGuest01");
			MainMenuBackgroundCharacterBehaviour behaviour = parent.AddComponent<MainMenuBackgroundCharacterBehaviour>();
			behaviour.backgroundCharacter = character.gameObject;
			behaviour.backgroundCharacter2 = character2;
			AnimationClip clip = Make.Clip("MenuBackgroundCharacterAnimation", 12f, 0.1f, "SetRandomCharacter");
			clip.wrapMode = WrapMode.Loop;
			Make.Anim(parent, clip).playAutomatically = true;

			MainMenuScreenBehaviour screen = MainMenuScreen.GetComponent<MainMenuScreenBehaviour>();
			screen.backgroundCharacterParent = parent;
			screen.backgroundCharacter = character.gameObject;
			screen.backgroundCharacter2 = character2;
		}

		// A guest on the path: his clip calls MainMenuGuestManBehaviour to walk, stop, take fright,
		// run, and hide once out of sight.
		static void BuildGuestMan(GameObject background)
		{
			string[] names = { "Walk", "Run", "Stand", "Scared" };
			tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[names.Length];
			for(int i = 0; i < names.Length; i++)
			{
				clips[i] = Make.SpriteClip("man" + names[i], 10, new string[] { "man" + names[i] + "01", "man" + names[i] + "02" }, true);
			}
			GameObject man = Make.Obj("GuestMan", background, -800, -400, 0);
			Make.AnimatedSprite(man, Make.SpriteAnimation("MenuGuestManAnimation", clips), "manStand").SetSprite("manStand01");
			man.AddComponent<MainMenuGuestManBehaviour>();
			Make.Anim(man, Make.Clip("MenuGuestManWalk", 8f, 0.1f, "Walk", 3f, "Stand", 3.5f, "Scared", 4.5f, "Run", 8f, "Hide")).playAutomatically = true;
		}
	}
}
