using UnityEngine;

namespace Host
{
	// The level select's prefabs: the hotel and ground art the level data names
	// (LevelSelect/Hotel, LevelSelect/Ground) and the rank stars (RankStars/Star01..03) that
	// LevelContainerBehaviour loads by path, and the prefabs its inspector fields hold: the level
	// tile the strip's brush paints, the lock, the guest silhouette sequences and the "new" icon.
	public static partial class Assets
	{
		public static GameObject LevelTile;
		public static GameObject LevelLock;
		public static GameObject NewIcon;
		public static GameObject[] GuestSequences;

		static partial void RegisterLevelSelect()
		{
			// The hotel: its LevelSelectBehaviour holds the level and is what the strip selects.
			GameObject hotel = Prefab("LevelSelect/Hotel");
			Make.Sprite(hotel, "LevelSelectHotel");
			hotel.AddComponent<LevelSelectBehaviour>();

			Make.Sprite(Prefab("LevelSelect/Ground"), "LevelSelectGround");

			for(int i = 1; i <= 3; i++)
			{
				Make.Sprite(Prefab("RankStars/Star0" + i), "LevelStar").renderer.enabled = false;
			}

			LevelLock = MakeLock();

			NewIcon = EngineHost.CreatePrefab("NewIcon");
			NewIconBehaviour icon = NewIcon.AddComponent<NewIconBehaviour>();
			icon.sprite = Make.Sprite("Icon", NewIcon, "NewIconBlank");
			icon.textfield = Make.Text("NewText", NewIcon, "NEW!", 0, -60, -1);

			// Silhouettes running past the hotel, played together (MainMenuChaseBehaviour) when
			// their level is chosen.
			string[] guests = { "silhouetteWitch01", "silhouetteBanshee01", "silhouetteGhost01", "silhouetteGuest01" };
			GuestSequences = new GameObject[4];
			for(int i = 0; i < GuestSequences.Length; i++)
			{
				string letter = ((char)('A' + i)).ToString();
				GameObject sequence = EngineHost.CreatePrefab("GuestMenuSequence" + letter);
				sequence.AddComponent<MainMenuChaseBehaviour>();
				for(int g = 0; g < 2; g++)
				{
					GameObject guest = Make.Obj("Guest" + (g + 1), sequence, -300 + 150 * g, 0, 0);
					Make.Sprite(guest, guests[(i + g) % guests.Length]);
					Make.Anim(guest, Make.Clip("GuestMenuSequence" + letter, 3f));
				}
				GuestSequences[i] = sequence;
			}

			// One tile of the strip: LevelContainerBehaviour builds the rest when given its level.
			LevelTile = EngineHost.CreatePrefab("LevelTile");
			LevelContainerBehaviour container = LevelTile.AddComponent<LevelContainerBehaviour>();
			container.levelLockPrefab = LevelLock;
			container.guestMenuSequenceA = GuestSequences[0];
			container.guestMenuSequenceB = GuestSequences[1];
			container.guestMenuSequenceC = GuestSequences[2];
			container.guestMenuSequenceD = GuestSequences[3];
			container.newIcon = NewIcon;
		}

		// The lock over a level not yet open: shackle on top of the body, a flash and a burst for
		// the opening, and sparkles flying out from it.
		static GameObject MakeLock()
		{
			GameObject root = EngineHost.CreatePrefab("LevelLock");
			tk2dSprite bottom = Make.Sprite("LockBottom", root, "LockBottom", 0, 0, 0);
			bottom.scale = new Vector3(0.8f, 0.8f, 1);
			tk2dSprite top = Make.Sprite("LockTop", root, "LockTop", 0, 265, 1);
			top.scale = new Vector3(0.8f, 0.8f, 1);
			tk2dSprite flash = Make.Sprite("LockFlash", root, "LockFlash", 0, 0, -1);
			tk2dSprite burst = Make.Sprite("Burst", root, "LockBurst", 0, 0, 2);
			GameObject sparkles = Make.Obj("Sparkles", root, 0, 0, -2);
			for(int i = 0; i < 4; i++)
			{
				double angle = i * System.Math.PI / 2;
				GameObject sparkle = Make.Obj("Sparkle" + (i + 1), sparkles);
				Make.Sprite(sparkle, "LockSparkle");
				HotelLockSparkleBehaviour s = sparkle.AddComponent<HotelLockSparkleBehaviour>();
				s.startPosition = Vector3.zero;
				s.endPosition = new Vector3((float)System.Math.Cos(angle) * 300, (float)System.Math.Sin(angle) * 300, 0);
				s.size1 = Vector3.one;
				s.size2 = Vector3.one * 0.25f;
				s.moveDuration = 0.5f;
				s.sparkleSpeed = 1;
				s.delay = 0.1f * i;
			}

			HotelLockBehaviour hotelLock = root.AddComponent<HotelLockBehaviour>();
			hotelLock.lockTop = top;
			hotelLock.lockBottom = bottom;
			hotelLock.lockFlash = flash;
			hotelLock.burst = burst;
			hotelLock.sparkles = sparkles;
			return root;
		}
	}
}
