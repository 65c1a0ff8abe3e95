using UnityEngine;

namespace Host
{
	// The level's board and what starts it: the _MainGame object (_MainGameBehaviour: reads the level,
	// builds the board in TileSystemContainer, adds the picked talisman's behaviour to
	// TalismanEffectContainer, shows the intro), the camera that follows the floors
	// (GameCameraBehaviour), the queue of visitors (TileQueueBehaviour and the TileQueueContainer its
	// cards hang in), ScoreManager, and the scenery HotelArtSwapManager tints by skin (Backgrounds/
	// Background with its Backdrop, CloudsContainer with Top, BottomBack and BottomFront).
	// The HUD hangs from anchors under UI, a child of the camera whose origin is the bottom-left of
	// the screen, so it stays on screen while the camera climbs the hotel.
	public static partial class GameScene
	{
		// For the other parts: the HUD's layer and anchors, and the level's object (its inspector
		// fields: store, retry/lose/slot machine window prefabs, optionsMenu).
		public static GameObject UI;
		public static GameObject UpperCenter;
		public static GameObject MiddleCenter;
		public static GameObject LowerLeft;
		public static _MainGameBehaviour MainGame;

		// The queue's cards stand one above the other, 150 units apart from y 740 down
		// (TileQueueBehaviour), left of the board.
		const float QueueX = 150;

		static partial void BuildBoard()
		{
			UI = Make.Obj("UI", Camera.gameObject, -Shared.ResolutionWidth / 2f, -Shared.ResolutionHeight / 2f, 500);
			UpperCenter = Shared.Anchor("UpperCenterAnchor", ScaledTk2dCameraAnchor.Anchor.UpperCenter, Camera, UI);
			MiddleCenter = Shared.Anchor("MiddleCenterAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, UI);
			LowerLeft = Shared.Anchor("LowerLeftAnchor", ScaledTk2dCameraAnchor.Anchor.LowerLeft, Camera, UI);

			BuildScenery();

			Camera.gameObject.AddComponent<GameCameraBehaviour>();
			Make.Obj(_MainGameBehaviour.TILE_SYSTEM_CONTAINER_NAME);
			Make.Obj("TalismanEffectContainer");

			Make.Obj(TileQueueBehaviour.TILE_SYSTEM_QUEUECONTAINER_NAME, LowerLeft, QueueX, 0, -10).AddComponent<TileQueueContainerBehaviour>();
			GameObject queue = Make.Obj("TileQueue");
			// The chance of an investigator over the moves (0..1 of 1000 moves).
			DifficultyCurve curve = Make.Obj("DifficultyCurves", queue).AddComponent<DifficultyCurve>();
			curve.investigatorFrequency = new AnimationCurve(new Keyframe(0f, 0.1f), new Keyframe(1f, 0.4f));
			queue.AddComponent<TileQueueBehaviour>();
			// The room hint after 6 idle seconds; from level 10 the front visitor shakes for the
			// last 30% of 10 idle seconds (as long as its 3 s lift) and then places itself.
			queue.AddComponent<TileQueueTimoutBehaviour>().delayTime = 10f;

			Make.Obj("ScoreManager").AddComponent<ScoreManager>();

			GameObject main = Make.Obj("_MainGame");
			MainGame = main.AddComponent<_MainGameBehaviour>();
			MainGame.middleAnchor = MiddleCenter;
			MainGame.brushRecords = Assets.BrushRecords;
			MainGame.hotelCollections = Assets.HotelCollections;

			BuildPlay();
		}

		// Behind the hotel, fixed on screen: the sky and backdrop (the skin's background set joins
		// them) and three banks of clouds.
		static void BuildScenery()
		{
			GameObject backgrounds = Make.Obj("Backgrounds", Camera.gameObject, 0, 0, 2500);
			GameObject background = Make.Obj("Background", backgrounds);
			tk2dStaticSpriteBatcher sky = background.AddComponent<tk2dStaticSpriteBatcher>();
			sky.batchedSprites = new tk2dBatchedSprite[] { new tk2dBatchedSprite() };
			Make.Sprite("Sky", background, "Sky", 0, 0, 10);
			Make.Sprite("Backdrop", background, "Backdrop", 0, -400, 5);

			GameObject clouds = Make.Obj("CloudsContainer", Camera.gameObject, 0, 0, 2400);
			string[] banks = { "Top", "BottomBack", "BottomFront" };
			for(int i = 0; i < banks.Length; i++)
			{
				GameObject bank = Make.Obj(banks[i], clouds, 0, i == 0 ? 600 : -600, -i);
				Make.Sprite("Cloud1", bank, "Cloud1", -600, 0, 0);
				Make.Sprite("Cloud2", bank, "Cloud2", 500, 40, 0);
			}
		}
	}
}
