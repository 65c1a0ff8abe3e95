using UnityEngine;

namespace Host
{
	// Facebook and Play Games on the menu: the leaderboard screen's contents (LeaderBoardBehaviour:
	// loading notice, the no-connection notice with the Facebook login, and the friends on the
	// chosen level, whose picture slots a friends panel fills), the level brief's friends panel,
	// and the Play Games dialogs. The prompt is MainMenuScene's FacebookLoginPopup; the level bar
	// holds the Play Games sign-in and leaderboard buttons, the options the two services' buttons.
	public static partial class MainMenuScene
	{
		static partial void BuildSocial()
		{
			Make.Sprite(Leaderboard, "LeaderboardBackdrop");
			Make.Text("txtTitle", Leaderboard, "FRIENDS", 0, 560, -1);
			GameObject loading = Make.Text("Loading", Leaderboard, "LOADING", 0, 0, -1).gameObject;
			GameObject noConnection = Make.Off("NoConnection", Leaderboard, 0, 0, -1);
			Make.Text("txtMessage", noConnection, "Could not connect to Facebook", 0, 120, -1);
			tk2dButton login = Make.Button("btnLogin", noConnection, "btnFacebookConnect", 360, 120, Leaderboard, "FacebookLogin", 0, -80, -1);
			Make.Text("Label", login.gameObject, "CONNECT", 0, 0, -1);

			FacebookUserBehaviour[] friends = SocialWindows.FriendsPanel(Leaderboard, "Friends", 0, -300, -2);
			LeaderBoardBehaviour board = Leaderboard.AddComponent<LeaderBoardBehaviour>();
			board.Players = new GameObject[friends.Length];
			for(int i = 0; i < friends.Length; i++)
			{
				board.Players[i] = friends[i].gameObject;
			}
			board.loadingScreen = loading;
			board.noConnectionText = noConnection;

			SocialWindows.FriendsPanel(LevelBriefingScreen, "FriendsPanel", 0, -580, -3);
			SocialWindows.PlayServices(MiddleCenter, -450);
		}
	}
}
