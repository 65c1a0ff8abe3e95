using UnityEngine;

namespace Host
{
	// The tutorials the levels name (tutorialID N: prefab TutorialN), which TutorialContainerBehaviour
	// loads into the Game scene's TutorialContainer and shows after the level intro. Each is a
	// TutorialBehaviour stepping through its screens in order, with a skip button (SkipTutorial)
	// and a full-screen collider it keeps off while the screens show. Its origin is the middle of
	// the screen. Screens: a click-through screen is a panel of text any tap on the screen
	// dismisses; on the place-guests screen the player taps the marked rooms, each mark a
	// TutorialPlacementSpot naming its room's floor (row) and column; on the talisman screen the
	// mark covers the scare meter's first skull.
	public static partial class Assets
	{
		// A prefab keeps the place it was saved at: the container takes the copy in keeping its
		// place in the world, then moves it down to its own height. So the root stands where the
		// container does across (the middle of the screen), and 100 before it, in front of the
		// HUD.
		const float TutorialX = Shared.ResolutionWidth / 2f;
		const float TutorialZ = GameScene.TutorialContainerZ - 100;

		static partial void RegisterTutorials()
		{
			Tutorial1();
		}

		// Level 1: how the hotel works, two rooms to fill (the ghost that opens the level's queue,
		// then the guest after it, beside the ghost), and off to play.
		static void Tutorial1()
		{
			GameObject tutorial = Prefab("Tutorial1");
			TutorialBehaviour steps = TutorialRoot(tutorial);
			steps.tutorialScreens = new TutorialScreen[] {
				ClickThrough(tutorial, "Welcome", "Welcome to the hotel! Guests and ghosts wait in the queue on the left.", false),
				ClickThrough(tutorial, "Ghosts", "A ghost scares the guests in the rooms around it. Scare every guest on a floor to clear it.", false),
				PlaceGuests(tutorial, "PlaceGuests", "Tap the marked rooms: the ghost goes first, then the guest beside it.", 0.5f,
					new int[,] { { 0, 3 }, { 0, 4 } }),
				ClickThrough(tutorial, "GoodLuck", "Boo! Fill the hotel with frights. Good luck!", false),
			};
		}

		static TutorialBehaviour TutorialRoot(GameObject tutorial)
		{
			tutorial.transform.position = new Vector3(TutorialX, 0, TutorialZ);
			Make.Box(tutorial, Shared.ResolutionWidth, Shared.ResolutionHeight);
			Make.Button("btnSkip", tutorial, "btnTutorialSkip", 240, 100, tutorial, "SkipTutorial", 860, -680, -30);
			return tutorial.AddComponent<TutorialBehaviour>();
		}

		// A screen: the first one shows, the rest wait switched off.
		static GameObject Screen(GameObject tutorial, string name, string text)
		{
			bool first = tutorial.transform.childCount == 1;
			GameObject screen = first ? Make.Obj(name, tutorial, 0, 0, -10) : Make.Off(name, tutorial, 0, 0, -10);
			Make.Sprite("Panel", screen, "TutorialPanel", 0, 450, 0);
			Make.Text("txtInfo", screen, text, 0, 450, -1);
			return screen;
		}

		static TutorialScreen ClickThrough(GameObject tutorial, string name, string text, bool awardTalisman)
		{
			GameObject screen = Screen(tutorial, name, text);
			Make.Text("txtTap", screen, "TAP TO CONTINUE", 0, 330, -1);
			Make.Box(screen, Shared.ResolutionWidth, Shared.ResolutionHeight);
			TutorialClickThroughScreenBehaviour behaviour = screen.AddComponent<TutorialClickThroughScreenBehaviour>();
			behaviour.awardTalisman = awardTalisman;
			return behaviour;
		}

		// rooms: (row, column) of each room to mark, in spot id order.
		static TutorialScreen PlaceGuests(GameObject tutorial, string name, string text, float waitTime, int[,] rooms)
		{
			GameObject screen = Screen(tutorial, name, text);
			Make.Box(screen, Shared.ResolutionWidth, Shared.ResolutionHeight);
			TutorialPlaceGuestsScreenBehaviour behaviour = screen.AddComponent<TutorialPlaceGuestsScreenBehaviour>();
			behaviour.waitTime = waitTime;
			behaviour.placementSpots = new GameObject[rooms.GetLength(0)];
			for(int i = 0; i < rooms.GetLength(0); i++)
			{
				behaviour.placementSpots[i] = Spot(screen, i, rooms[i, 0], rooms[i, 1], 0, 0);
			}
			return behaviour;
		}

		static GameObject Spot(GameObject screen, int id, int row, int column, float x, float y)
		{
			GameObject go = Make.Obj("Spot" + (id + 1), screen, x, y, -5);
			Make.Sprite(go, "TutorialSpot");
			Make.Box(go, 200, 200);
			TutorialPlacementSpot spot = go.AddComponent<TutorialPlacementSpot>();
			spot.id = id;
			spot.row = row;
			spot.column = column;
			return go;
		}
	}
}
