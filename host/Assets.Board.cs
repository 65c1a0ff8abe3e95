using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The board's assets: the tile brushes the level paints (a room, every visitor), held by the brush
	// records the Game scene hands to MappingModel; each visitor's queue card (<prefab>_Queue); the
	// queue's pattern card (UI/TilePatern), a floor's score meter (UI/RowScoreCounter), the top floor
	// marker (UI/TopFloorIndicator) and the meter dots brush (TileBrushes/RowScoreCounterDots); the
	// hotel skins of JSONAssets/levelSkinInfo: sprite collections HotelSkin0..2 with their fonts, the
	// rooms' light animations Animations/HotelElevator0..2 and the backgrounds
	// Backgrounds/HotelBackground0..2.
	public static partial class Assets
	{
		// _MainGameBehaviour's inspector assets (GameScene.BuildBoard wires them).
		public static BrushRecordScriptable BrushRecords;
		public static HotelSpriteCollectionManagerScriptable HotelCollections;

		// The levels' skins (levelSkinInfo skinId 0..2) and the fonts HotelArtSwapManager asks for
		// by skin.
		const int Skins = 3;
		static readonly string[] SkinFonts = { "OogieBoogieChina data", "oogie data", "OogieBoogieLodge data" };

		// The room brush name of JSONAssets/prefabMaps/chunks/hotel0/roomPrefabs.
		public const string Room = "HotelRoom";

		// The visitors of JSONAssets/visitors: prefab name, the sprite prefix their behaviour plays
		// clips by, and for ghosts and monsters whether they walk about their room.
		static readonly string[,] Guests = {
			{ "Guest_Adult", "Adult" }, { "Guest_RichA", "RichA" }, { "Guest_RichB", "RichB" },
			{ "Guest_ChildA", "ChildA" }, { "Guest_ElderlyA", "ElderlyA" } };
		static readonly string[,] Ghosts = {
			{ "Ghost_Basic", "Basic", "" }, { "Ghost_Chef", "Chef", "" }, { "Ghost_Maid", "Maid", "walk" },
			{ "Monster_RedImp", "RedImp", "" }, { "Monster_Werewolf", "Werewolf", "walk" } };
		static readonly string[,] Investigators = { { "Investigator_Agent", "Agent" } };

		// The board's cell size and rows (JSONAssets/TileSystemConfig), which the rooms and the HUD
		// are laid out by.
		public static TileSystemConfigVO TileConfig;

		static partial void RegisterBoard()
		{
			TileConfig = (TileSystemConfigVO)new JsonFx.Json.JsonReader(((TextAsset)Resources.Load("JSONAssets/TileSystemConfig")).text).Deserialize(typeof(TileSystemConfigVO));
			RegisterHotelSkins();

			BrushRecords = ScriptableObject.CreateInstance<BrushRecordScriptable>();
			BrushRecords.brushKeys = new System.Collections.Generic.List<string>();
			BrushRecords.brushValues = new System.Collections.Generic.List<Brush>();
			AddBrush(Room, RoomPrefab());
			for(int i = 0; i < Guests.GetLength(0); i++)
			{
				AddBrush(Guests[i, 0], GuestPrefab(Guests[i, 0], Guests[i, 1]));
				QueueCard(Guests[i, 0], Guests[i, 1]);
			}
			for(int i = 0; i < Ghosts.GetLength(0); i++)
			{
				AddBrush(Ghosts[i, 0], GhostPrefab(Ghosts[i, 0], Ghosts[i, 1], Ghosts[i, 2] == "walk"));
				QueueCard(Ghosts[i, 0], Ghosts[i, 1]);
			}
			for(int i = 0; i < Investigators.GetLength(0); i++)
			{
				AddBrush(Investigators[i, 0], InvestigatorPrefab(Investigators[i, 0], Investigators[i, 1]));
				QueueCard(Investigators[i, 0], Investigators[i, 1]);
			}

			RegisterBoardUI();
			RegisterPlay();
			Board.AddCommands();
		}

		static void AddBrush(string name, GameObject prefab)
		{
			BrushRecords.brushKeys.Add(name);
			BrushRecords.brushValues.Add(Make.TileBrush(name, prefab));
		}

		// Each skin: a sprite collection (SwapHotelArt re-points the rooms' sprites at it by name),
		// its font, the rooms' light animation and the background set behind the hotel.
		static void RegisterHotelSkins()
		{
			HotelCollections = ScriptableObject.CreateInstance<HotelSpriteCollectionManagerScriptable>();
			HotelCollections.hotelSpriteCollections = new tk2dSpriteCollectionData[Skins];
			HotelCollections.hotelFontData = new tk2dFontData[Skins];
			for(int skin = 0; skin < Skins; skin++)
			{
				tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();
				collection.name = "HotelSkin" + skin;
				collection.spriteCollectionName = "HotelSkin" + skin;
				HotelCollections.hotelSpriteCollections[skin] = collection;
				tk2dFontData font = new tk2dFontData();
				font.name = SkinFonts[skin];
				HotelCollections.hotelFontData[skin] = font;

				EngineHost.RegisterAsset("Animations/HotelElevator" + skin, RoomLights("HotelElevator" + skin));

				GameObject background = Prefab("Backgrounds/HotelBackground" + skin);
				Make.Sprite(background, "HotelBackground");
				Make.Sprite("Hills", background, "HotelHills", 0, -200, -1);
			}
		}

		// The lights of a room (RoomBehaviour plays them on its RoomTop): on, out, and flickering.
		static tk2dSpriteAnimation RoomLights(string name)
		{
			return Make.SpriteAnimation(name,
				Make.SpriteClip("LightsOn", 12, new string[] { "room_0001", "room_0002" }, false),
				Make.SpriteClip("LightsOut", 12, new string[] { "room_0001" }, false),
				Make.SpriteClip("LightsFlicker", 12, new string[] { "room_0002", "room_0001", "room_0002", "room_0001" }, true));
		}

		// A room: its lit top (the first animated sprite, whose lights SwapHotelArt swaps by skin), the
		// hallway below, the scare label and the hidden suggestion overlay; the collider a tap's ray
		// hits (GameInputBehaviour), a tile in size.
		static GameObject RoomPrefab()
		{
			GameObject room = EngineHost.CreatePrefab(Room);
			Make.Box(room, TileConfig.tileWidth, TileConfig.tileHeight);
			tk2dAnimatedSprite top = Make.AnimatedSprite(Make.Obj("RoomTop", room, 0, 20, 0), RoomLights("HotelElevator0"), "LightsOut");
			top.SetSprite("room_0001");
			Make.Sprite("RoomBottom", room, "hallway_0008", 0, -35, 1);
			Make.Text("RoomValueLabel", room, "", 0, 20, -2);
			GameObject suggested = Make.Off("SuggestedRoom", room, 0, 0, -3);
			Make.Sprite("overlay", suggested, "SuggestedRoomOverlay").color = new Color(1f, 1f, 1f, 0f);
			room.AddComponent<RoomBehaviour>().suggestedRoomDisplay = suggested;
			return room;
		}

		// A guest: the tile (PlaceableTileBehaviour) and its AnimatedSprite (GuestBehaviour), which
		// plays <prefix>_Normal/_Walk/_Fear1/_Fear2/_Shock/_Run and walks about its room with the
		// legacy clip <prefix>GuestWalkAnimation.
		static GameObject GuestPrefab(string name, string prefix)
		{
			GameObject guest = EngineHost.CreatePrefab(name);
			Walker(guest, prefix, WalkAbout(prefix + "GuestWalkAnimation", "StartWalk", "EndWalk", null),
				"Normal", 2, "Walk", 4, "Fear1", 4, "Fear2", 4, "Shock", 8, "Run", 4).AddComponent<GuestBehaviour>().assetNamePrefix = prefix;
			return guest;
		}

		// A visitor that walks about its room: the tile (PlaceableTileBehaviour) and its
		// AnimatedSprite, returned, with the clips <prefix>_<name> (pairs of name and frame count;
		// all loop but _Shock) and the legacy clip `walk`.
		static GameObject Walker(GameObject tile, string prefix, AnimationClip walk, params object[] clips)
		{
			tile.AddComponent<PlaceableTileBehaviour>();
			GameObject sprite = Make.Obj("AnimatedSprite", tile, 0, 0, -1);
			tk2dSpriteAnimationClip[] spriteClips = new tk2dSpriteAnimationClip[clips.Length / 2];
			for(int i = 0; i < spriteClips.Length; i++)
			{
				string clip = prefix + "_" + clips[2 * i];
				spriteClips[i] = Make.SpriteClip(clip, 12, Frames(clip, (int)clips[2 * i + 1]), (string)clips[2 * i] != "Shock");
			}
			Make.AnimatedSprite(sprite, Make.SpriteAnimation(prefix + "Animation", spriteClips), prefix + "_Normal").SetSprite(prefix + "_Normal_0001");
			Make.Anim(sprite, walk);
			return sprite;
		}

		// A ghost or monster: the tile, a floating GhostContainer (GhostFloatBehaviour) holding its
		// AnimatedSprite (GhostBehaviour: <prefix>_Normal/_Walk/_Shock/_Chase, the legacy
		// GhostWalkAnimation when it walks) and the Poof it appears and vanishes in (GhostPoof).
		static GameObject GhostPrefab(string name, string prefix, bool walks)
		{
			GameObject ghost = EngineHost.CreatePrefab(name);
			ghost.AddComponent<PlaceableTileBehaviour>();
			GameObject container = Make.Obj("GhostContainer", ghost, 0, 0, -1);
			Animation floating = Make.Anim(container, Make.Clip("GhostFloatAnimation", 2f));
			floating.clip.wrapMode = WrapMode.Loop;
			floating.playAutomatically = true;
			container.AddComponent<GhostFloatBehaviour>();

			GameObject sprite = Make.Obj("AnimatedSprite", container);
			// Only the werewolf howls: an event frame of its idle clip.
			object[] idleEvents = prefix == "Werewolf" ? new object[] { 1, "WolfHowl" } : new object[0];
			tk2dSpriteAnimation clips = Make.SpriteAnimation(prefix + "Animation",
				Make.SpriteClip(prefix + "_Normal", 12, Frames(prefix + "_Normal", 4), true, idleEvents),
				Make.SpriteClip(prefix + "_Walk", 12, Frames(prefix + "_Walk", 4), true),
				Make.SpriteClip(prefix + "_Shock", 12, Frames(prefix + "_Shock", 8), false, 0, "GhostShock"),
				Make.SpriteClip(prefix + "_Chase", 12, Frames(prefix + "_Chase", 4), true));
			Make.AnimatedSprite(sprite, clips, prefix + "_Normal").SetSprite(prefix + "_Normal_0001");
			if(walks)
			{
				Make.Anim(sprite, WalkAbout("GhostWalkAnimation", "StartWalk", "EndWalk", null));
			}
			GhostBehaviour behaviour = sprite.AddComponent<GhostBehaviour>();
			behaviour.assetNamePrefix = prefix;
			behaviour.hasWalk = walks;
			Make.Sprite("Glow", sprite, "GhostGlow", 0, 0, 1);

			GameObject poof = Make.Obj("Poof", container, 0, 10, -2);
			tk2dSpriteAnimation poofClips = Make.SpriteAnimation("GhostPoofAnimation",
				Make.SpriteClip("GhostPoof", 15, Frames("GhostPoof", 6), false, 0, "GhostPoof"));
			Make.AnimatedSprite(poof, poofClips, "GhostPoof").SetSprite("GhostPoof_0001");
			poof.GetComponent<Renderer>().enabled = false;
			return ghost;
		}

		// An investigator: the tile and its AnimatedSprite (InvestigatorBehaviour: <prefix>_Normal/
		// _Walk/_Investigate, walking about with <prefix>InvestigatorWalkAnimation, whose last event
		// lets it choose what to do next).
		static GameObject InvestigatorPrefab(string name, string prefix)
		{
			GameObject investigator = EngineHost.CreatePrefab(name);
			Walker(investigator, prefix, WalkAbout(prefix + "InvestigatorWalkAnimation", "WalkMove", "WalkStop", "WalkComplete"),
				"Normal", 2, "Walk", 4, "Investigate", 4).AddComponent<InvestigatorBehaviour>().assetNamePrefix = prefix;
			return investigator;
		}

		// A walk about the room: out to one side and back, turning with FaceRight/FaceLeft; `done`,
		// when given, ends it.
		static AnimationClip WalkAbout(string name, string move, string stop, string done)
		{
			if(done == null)
			{
				return Make.Clip(name, 4f, 0f, "FaceRight", 0f, move, 1.5f, stop, 2f, "FaceLeft", 2f, move, 3.5f, stop);
			}
			return Make.Clip(name, 4f, 0f, "FaceRight", 0f, move, 1.5f, stop, 2f, "FaceLeft", 2f, move, 3.5f, stop, 4f, done);
		}

		static string[] Frames(string name, int count)
		{
			string[] frames = new string[count];
			for(int i = 0; i < count; i++)
			{
				frames[i] = name + "_" + (i + 1).ToString("0000");
			}
			return frames;
		}

		// The visitor's card in the queue, under its pattern (TilePaternBehaviour loads it by name).
		static void QueueCard(string name, string prefix)
		{
			Make.Sprite(Prefab(name + "_Queue"), prefix + "_Queue");
		}

		static void RegisterBoardUI()
		{
			// A queue card: the visitor's area of effect on nine tiles (its clip names come from
			// JSONAssets/visitors/areaOfEffects) and the overlay a talisman lights.
			GameObject pattern = Prefab("UI/TilePatern");
			Make.Sprite(pattern, "TilePaternBackground");
			for(int i = 0; i < 9; i++)
			{
				Make.Sprite("tileEffect_" + i, pattern, "TileEffectNone", (i % 3 - 1) * 40, (1 - i / 3) * 40, -1);
			}
			Make.Sprite("TalismanEffectOverlay", pattern, "TalismanEffectOverlay", 0, 0, -2);
			pattern.AddComponent<TilePaternBehaviour>();

			// A floor's score meter: the bubble (BG) that grows with the score and bursts when the
			// floor clears, the score and the floor's target (NeededScore, with its slash Label).
			GameObject meter = Prefab("UI/RowScoreCounter");
			GameObject bg = Make.Sprite("BG", meter, "RowScoreBubble", 0, 0, 1).gameObject;
			AnimationClip[] bubble = new AnimationClip[10];
			for(int size = 0; size < 4; size++)
			{
				bubble[size] = Make.Clip("RowScoreCounter" + size + "Increase", 1f);
				bubble[4 + size] = Make.Clip("RowScoreCounter" + (size + 1) + "Loop", 1f);
			}
			bubble[8] = Make.Clip("RowScoreCounterBurst", 1f);
			bubble[9] = Make.Clip("RowScoreCounterBurst2", 1f);
			Make.Anim(bg, bubble);
			ScoreText("CurrentScore", meter, "0", -20, "RowScorePulse", "RowScorePulse2");
			GameObject needed = ScoreText("NeededScore", meter, "0", 30, "RowScorePulseHalfSize", "RowScorePulse2HalfSize");
			ScoreText("Label", needed, "/", -15, "RowScorePulseHalfSize", "RowScorePulse2HalfSize");
			meter.AddComponent<RowScoreMeter>();

			// The marker on the top floor, which plays as the last floors clear.
			GameObject top = Prefab("UI/TopFloorIndicator");
			Make.Sprite(top, "TopFloorIndicator");
			Make.Anim(top, Make.Clip("TopFloorIndicatorAnimation", 1f));

			// The dots drawn along a floor's empty cells.
			GameObject dots = EngineHost.CreatePrefab("RowScoreCounterDots");
			Make.Sprite(dots, "RowScoreCounterDots");
			dots.AddComponent<RowScoreCounterDotsBehaviour>();
			EngineHost.RegisterAsset("TileBrushes/RowScoreCounterDots", Make.TileBrush("RowScoreCounterDots", dots));
		}

		// A meter figure that pulses (AnimatableText) when its floor is nearly full.
		static GameObject ScoreText(string name, GameObject parent, string text, float x, string pulse, string pulse2)
		{
			GameObject go = Make.Text(name, parent, text, x, 0, -1).gameObject;
			Make.Anim(go, Make.Clip(pulse, 0.5f), Make.Clip(pulse2, 0.5f));
			go.AddComponent<AnimatableText>();
			return go;
		}
	}
}
