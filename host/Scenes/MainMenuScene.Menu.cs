using UnityEngine;

namespace Host
{
	// The menu's own screens: the buttons of the main menu screen (MainMenuScreenBehaviour's
	// messages, the terms and offers buttons), the store screen (MainMenuScene.StoreScreen.cs), the
	// credits screen, the leaderboard's close button, and the exit prompt the back key opens
	// (ConfirmExitBehaviour). The screens' contents that other parts
	// fill (store pages, options, level brief, the leaderboard's friends) come from their files.
	public static partial class MainMenuScene
	{
		static partial void BuildMenuScreens()
		{
			BuildMenuButtons();
			BuildStoreScreen();
			BuildCreditsScreen(Credits);
			BuildLeaderboardClose();
			BuildConfirmExit();
		}

		// The buttons of the main menu screen, in two columns at the screen's sides clear of the
		// level strip and its arrows. Each sends its message to MainMenuScreenBehaviour, which asks
		// _MainMenuBehaviour for the screen (CHANGE_SCREEN), or to its own TermsButtonBehvaviour.
		// The level bar holds the menu screen's other buttons (Start: SelectLevel; the Play Games
		// leaderboard and sign-in: ShowGameCenter, GPGSSignIn).
		static void BuildMenuButtons()
		{
			MenuButton("btnOptions", "OPTIONS", MainMenuScreen, "Options", -880, 520);
			MenuButton("btnCredits", "CREDITS", MainMenuScreen, "Credits", -880, 370);
			MenuButton("btnPlay", "PLAY", MainMenuScreen, "Play", -880, 220);
			MenuButton("btnStore", "STORE", MainMenuScreen, "Store", 880, 520);
			MenuButton("btnLeaderboards", "FRIENDS", MainMenuScreen, "ShowLeaderBoards", 880, 370);

			GameObject terms = MenuButton("btnTerms", "TERMS", null, "ShowTerms", -880, -300);
			terms.AddComponent<TermsButtonBehvaviour>();
			terms.GetComponent<tk2dButton>().targetObject = terms;
			GameObject offers = MenuButton("btnOffers", "OFFERS", null, "ShowOffers", 880, 220);
			offers.AddComponent<TermsButtonBehvaviour>();
			offers.GetComponent<tk2dButton>().targetObject = offers;
		}

		// A labelled button of the main menu screen.
		static GameObject MenuButton(string name, string label, GameObject target, string message, float x, float y)
		{
			GameObject go = Make.Button(name, MainMenuScreen, "btnMenu", 240, 120, target, message, x, y, -10).gameObject;
			Make.Text("Label", go, label, 0, 0, -1);
			return go;
		}

		// Fills `parent`, the object shown as the credits screen: backdrop, title, the names, and
		// Back (the button and the back key), which returns to the menu.
		public static void BuildCreditsScreen(GameObject parent)
		{
			Make.Sprite(parent, "CreditsBackdrop");
			Make.Text("Title", parent, "CREDITS", 0, 560, -1);
			Make.Text("Names", parent, "Design, art, code and sound by the game's makers", 0, 200, -1);
			Make.Text("Thanks", parent, "Thanks for playing!", 0, -200, -1);
			Make.Button("btnBack", parent, "btnBack", 160, 120, parent, "Back", -900, 680, -1);
			parent.AddComponent<CreditsScreenBehaviour>();
			Make.BackKey(parent, parent, "Back");
		}

		// The leaderboard's close button and the back key, both through the menu screen's
		// CloseButtonHideLeaderBoards.
		static void BuildLeaderboardClose()
		{
			Make.Button("btnClose", Leaderboard, "btnClose", 100, 100, MainMenuScreen, "CloseButtonHideLeaderBoards", 900, 680, -30);
			Make.BackKey(Leaderboard, MainMenuScreen, "CloseButtonHideLeaderBoards");
		}

		// The exit prompt: slides down from the top; yes (btnOkay) and no (btnCancel) answer
		// CONFIRM_EXIT to _MainMenuBehaviour, which hides it.
		static void BuildConfirmExit()
		{
			Make.Sprite(ConfirmExitScreen, "PopupBackdrop");
			Make.Text("txtMessage", ConfirmExitScreen, "Do you want to leave the game?", 0, 120, -1);
			Make.Button("btnOkay", ConfirmExitScreen, "btnOkay", 240, 120, ConfirmExitScreen, "OnOkay", -250, -260, -1);
			Make.Text("Label", ConfirmExitScreen.transform.Find("btnOkay").gameObject, "YES", 0, 0, -1);
			Make.Button("btnCancel", ConfirmExitScreen, "btnCancel", 240, 120, ConfirmExitScreen, "OnCancel", 250, -260, -1);
			Make.Text("Label", ConfirmExitScreen.transform.Find("btnCancel").gameObject, "NO", 0, 0, -1);
			ConfirmExitScreen.AddComponent<ConfirmExitBehaviour>();

			Make.Tween(ConfirmExitScreen, new Vector3(0, Shared.ResolutionHeight, 0), 0.3f, iTween.EaseType.easeOutBack);
		}
	}
}
