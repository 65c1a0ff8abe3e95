using UnityEngine;

namespace Host
{
	// The talismans' effects, which the talisman behaviours load into TalismanEffectContainer:
	// the storm (TalismanEffects/LightningEffects: rain, the bolt, two flashes, clouds above and
	// below), the soul swap (TalismanEffects/PossessionEffects, whose clip calls PossessionMid half
	// way and PossessionEnd at its end) and a giant monster for each tier
	// (TalismanEffects/MonsterEffectTier1, MonsterEffectTier2 and MonsterEffect, whose walk clip
	// stomps twice a loop while it crosses the screen).
	public static partial class Assets
	{
		static partial void RegisterTalismans()
		{
			LightningEffects();
			PossessionEffects();
			MonsterEffect("TalismanEffects/MonsterEffectTier1", "MonsterSmall");
			MonsterEffect("TalismanEffects/MonsterEffectTier2", "MonsterMedium");
			MonsterEffect("TalismanEffects/MonsterEffect", "MonsterLarge");
		}

		static void LightningEffects()
		{
			GameObject storm = Prefab("TalismanEffects/LightningEffects");
			Make.Obj("Rain", storm, 0, 1600, -5).AddComponent<ParticleSystem>();
			Make.Sprite("LightningSprite", storm, "lightning1", 0, 300, -4);
			Make.Sprite("Flash1", storm, "LightningFlash", 0, 0, -6);
			Make.Sprite("Flash2", storm, "LightningFlash", 0, 0, -6);
			LightningEffectBehaviour behaviour = storm.AddComponent<LightningEffectBehaviour>();
			behaviour.topCloudGroup = Clouds("TopClouds", storm, 1300);
			behaviour.bottomCloudGroup = Clouds("BottomClouds", storm, -200);
		}

		// A bank of three storm clouds drawn by one batcher.
		static tk2dStaticSpriteBatcher Clouds(string name, GameObject storm, float y)
		{
			GameObject bank = Make.Obj(name, storm, 0, y, -3);
			tk2dStaticSpriteBatcher batcher = bank.AddComponent<tk2dStaticSpriteBatcher>();
			batcher.batchedSprites = new tk2dBatchedSprite[3];
			for(int i = 0; i < 3; i++)
			{
				batcher.batchedSprites[i] = new tk2dBatchedSprite();
				Make.Sprite("StormCloud" + (i + 1), bank, "StormCloud", (i - 1) * 700, 0, 0);
			}
			return batcher;
		}

		static void PossessionEffects()
		{
			GameObject swap = Prefab("TalismanEffects/PossessionEffects");
			Make.Sprite("SoulSwirl", swap, "PossessionSwirl", 0, 0, -5);
			Make.Sprite("Souls", swap, "PossessionSouls", 0, 0, -6);
			Make.Anim(swap, Make.Clip("PossessionAnimation", 2f, 1f, "PossessionMid", 2f, "PossessionEnd"));
			swap.AddComponent<PossessionEffectBehaviour>();
		}

		static void MonsterEffect(string path, string art)
		{
			GameObject monster = Prefab(path);
			string[] parts = { "Body", "Head", "LeftFoot", "RightFoot" };
			GameObject[] monsterParts = new GameObject[parts.Length];
			for(int i = 0; i < parts.Length; i++)
			{
				monsterParts[i] = Make.Sprite(parts[i], monster, art + parts[i], 0, i == 1 ? 400 : 0, -i).gameObject;
			}
			Make.Anim(monster, Make.Clip("GiantMonsterWalk", 1.5f, 0.5f, "Stomp", 1.25f, "Stomp")).clip.wrapMode = WrapMode.Loop;
			monster.AddComponent<GiantMonsterEffectBehaviour>().monsterParts = monsterParts;
		}
	}
}
