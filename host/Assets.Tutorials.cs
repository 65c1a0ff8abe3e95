using UnityEngine;

namespace Host
{
	// The tutorials the levels name (tutorialID N: prefab TutorialN), which TutorialContainerBehaviour
	// loads into the Game scene's TutorialContainer and shows after the level intro. Each is a
	// TutorialBehaviour stepping through its screens in order, with a skip button (SkipTutorial)
	// and a full-screen collider it keeps off while the screens show. Each screen is a panel of text
	// over a full-screen collider: on a click-through screen a tap anywhere dismisses it; on the
	// place-guests screen the player taps the marked rooms, each mark a TutorialPlacementSpot naming
	// its room's floor (row) and column; on the talisman screen the mark covers the scare meter's
	// first skull.
	public static partial class Assets
	{
		// A prefab keeps the place it was saved at: the container takes the copy in keeping its
		// place in the world, then moves it down to its own height. So the root stands where the
		// container does across (the middle of the screen), and 100 before it, in front of the
		// HUD; its children are placed from the middle of the screen.
		const float TutorialX = Shared.ResolutionWidth / 2f;
		const float TutorialZ = GameScene.TutorialContainerZ - 100;

		static partial void RegisterTutorials()
		{
			Tutorial1();
			Tutorial2();
		}

		// Level 1 (no scare meter): how the hotel works, two rooms of the bottom floor to fill (the
		// ghost that opens the level's queue in the middle room, then the guest after it beside
		// the ghost), and off to play. Its rooms stand 100 apart, the bottom floor 136 above the
		// middle of the screen once the intro is over.
		static void Tutorial1()
		{
			GameObject tutorial = TutorialRoot("Tutorial1");
			tutorial.GetComponent<TutorialBehaviour>().tutorialScreens = new TutorialScreen[] {
				ClickThrough(tutorial, "Welcome", "Welcome to the hotel! Guests and ghosts wait in the queue on the left.", false),
				ClickThrough(tutorial, "Ghosts", "A ghost scares the guests in the rooms around it. Scare every guest on a floor to clear it.", false),
				PlaceGuests(tutorial, "PlaceGuests", "Tap the marked rooms: the ghost goes first, then the guest beside it.", 0.5f,
					new float[,] { { 0, 4, -110, 136 }, { 0, 3, -10, 136 } }),
				ClickThrough(tutorial, "GoodLuck", "Boo! Fill the hotel with frights. Good luck!", false),
			};
		}

		// Level 2 (the first with the scare meter, whose talisman the level picks): the meter, a
		// talisman lent with its first tier filled, and its use by a tap on the lit skull
		// (TalismanRank1 of the meter, GameScene.Talismans.cs: 300 left of the screen's right edge,
		// 100 below its middle).
		static void Tutorial2()
		{
			GameObject tutorial = TutorialRoot("Tutorial2");
			tutorial.GetComponent<TutorialBehaviour>().tutorialScreens = new TutorialScreen[] {
				ClickThrough(tutorial, "ScareMeter", "Scared guests fill the scare meter on the right. Each full bar lights a skull.", false),
				ClickThrough(tutorial, "FreeTalisman", "Here is a talisman on the house: its first skull is lit.", true),
				TalismanEnable(tutorial, "UseTalisman", "Tap the lit skull to use the talisman.",
					new float[,] { { 0, 0, Shared.ResolutionWidth / 2f - 300, -100 } }),
			};
		}

		static GameObject TutorialRoot(string name)
		{
			GameObject tutorial = Prefab(name);
			tutorial.transform.position = new Vector3(TutorialX, 0, TutorialZ);
			Make.Box(tutorial, Shared.ResolutionWidth, Shared.ResolutionHeight);
			Make.Button("btnSkip", tutorial, "btnTutorialSkip", 240, 100, tutorial, "SkipTutorial", 860, -680, -30);
			tutorial.AddComponent<TutorialBehaviour>();
			return tutorial;
		}

		// A screen: the first one shows, the rest wait switched off.
		static GameObject Screen(GameObject tutorial, string name, string text)
		{
			bool first = tutorial.transform.childCount == 1;
			GameObject screen = first ? Make.Obj(name, tutorial, 0, 0, -10) : Make.Off(name, tutorial, 0, 0, -10);
			Make.Sprite("Panel", screen, "TutorialPanel", 0, 450, 0);
			Make.Text("txtInfo", screen, text, 0, 450, -1);
			Make.Box(screen, Shared.ResolutionWidth, Shared.ResolutionHeight);
			return screen;
		}

		static TutorialScreen ClickThrough(GameObject tutorial, string name, string text, bool awardTalisman)
		{
			GameObject screen = Screen(tutorial, name, text);
			Make.Text("txtTap", screen, "TAP TO CONTINUE", 0, 330, -1);
			TutorialClickThroughScreenBehaviour behaviour = screen.AddComponent<TutorialClickThroughScreenBehaviour>();
			behaviour.awardTalisman = awardTalisman;
			return behaviour;
		}

		// marks: a row (row, column, x, y) for each mark: the room it places in and where it stands
		// from the middle of the screen.
		static TutorialScreen PlaceGuests(GameObject tutorial, string name, string text, float waitTime, float[,] marks)
		{
			GameObject screen = Screen(tutorial, name, text);
			TutorialPlaceGuestsScreenBehaviour behaviour = screen.AddComponent<TutorialPlaceGuestsScreenBehaviour>();
			behaviour.waitTime = waitTime;
			behaviour.placementSpots = Spots(screen, marks);
			return behaviour;
		}

		static TutorialScreen TalismanEnable(GameObject tutorial, string name, string text, float[,] marks)
		{
			GameObject screen = Screen(tutorial, name, text);
			TutorialTalismanEnableScreenBehaviour behaviour = screen.AddComponent<TutorialTalismanEnableScreenBehaviour>();
			behaviour.placementSpots = Spots(screen, marks);
			return behaviour;
		}

		// The marks, in front of their screen; their ids count from 0.
		static GameObject[] Spots(GameObject screen, float[,] marks)
		{
			GameObject[] spots = new GameObject[marks.GetLength(0)];
			for(int i = 0; i < spots.Length; i++)
			{
				spots[i] = Make.Obj("Spot" + (i + 1), screen, marks[i, 2], marks[i, 3], -5);
				Make.Sprite(spots[i], "TutorialSpot");
				Make.Box(spots[i], 100, 100);
				TutorialPlacementSpot spot = spots[i].AddComponent<TutorialPlacementSpot>();
				spot.id = i;
				spot.row = (int)marks[i, 0];
				spot.column = (int)marks[i, 1];
			}
			return spots;
		}
	}
}
