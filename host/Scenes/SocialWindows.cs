using UnityEngine;

namespace Host
{
	// The Facebook and Play Games windows that MainMenu and Game both hold: the Facebook prompt
	// (connect, or sharing failed), the Play Games dialogs, a panel of friends' pictures, and the
	// won level's share button with its confirm.
	public static class SocialWindows
	{
		// Where the windows wait, above the screen, before they drop in (TweenInOutBehaviour).
		static readonly Vector3 OffScreen = new Vector3(0, 1600, 0);

		// The Facebook prompt: hidden by its own Awake; CONNECT_TO_FACEBOOK shows it with Connect
		// (a start with no Facebook session, a friends panel's or the options' connect, a share
		// while logged out), SHARE_SCORE_FAIL and FB_INIT_FAILED with the failure message only;
		// HIDE_FACEBOOK keeps it hidden for an under-age player. Connect logs in, Close (the button
		// or the back key) logs out and stops asking this run.
		public static GameObject LoginPopup(GameObject parent, float z)
		{
			GameObject popup = Make.Obj("FacebookLoginPopup", parent, 0, 0, z);
			Make.Sprite(popup, "PopupBackdrop");
			tk2dTextMesh message = Make.Text("txtMessage", popup, "", 0, 120, -1);
			tk2dTextMesh wanna = Make.Text("wannaText", popup, "Play with your friends?", 0, 40, -1);
			GameObject connect = Make.Button("btnConnect", popup, "btnFacebookConnect", 360, 120, popup, "Connect", 0, -120, -1).gameObject;
			Make.Button("btnClose", popup, "btnClose", 100, 100, popup, "Close", 380, 220, -1);

			FacebookLoginPopupBehaviour behaviour = popup.AddComponent<FacebookLoginPopupBehaviour>();
			behaviour.btnConnect = connect;
			behaviour.txtMessage = message;
			behaviour.wannaText = wanna;
			Make.BackKey(popup, popup, "Close");
			return popup;
		}

		// The Play Games dialogs (PlayServicesDialogBehaviour on PlayServices): the sign-in dialog
		// (SHOW_GPGS_CONNECT: the level bar's sign-in, the options' button), the choice of
		// leaderboard or achievements (SHOW_GPGS_DIALOG: the level bar's leaderboard button once
		// signed in), and the failure notice after a sign-in the player asked for. Each drops in and
		// leaves through its own close button (TweenInOutBehaviour.Close, which for the sign-in
		// dialog also reports GPGS_INIT_FAILED).
		public static GameObject PlayServices(GameObject parent, float z)
		{
			GameObject root = Make.Obj("PlayServices", parent, 0, 0, z);
			PlayServicesDialogBehaviour behaviour = root.AddComponent<PlayServicesDialogBehaviour>();

			GameObject signIn = Dialog("PlayServicesDialog", root);
			Make.Text("txtMessage", signIn, "Sign in to Google Play Games for leaderboards and achievements", 0, 120, -1);
			Labelled(Make.Button("btnConnect", signIn, "btnGooglePlaySignIn", 360, 120, root, "Connect", 0, -120, -1), "SIGN IN");
			Make.Button("btnClose", signIn, "btnClose", 100, 100, signIn, "Close", 380, 220, -1);

			GameObject choice = Dialog("LeaderAchievementsDialog", root);
			Labelled(Make.Button("btnLeaderboards", choice, "btnGPGSLeaderboards", 360, 120, root, "OpenLeaderBoard", -200, -60, -1), "LEADERBOARDS");
			Labelled(Make.Button("btnAchievements", choice, "btnGPGSAchievements", 360, 120, root, "OpenAchievements", 200, -60, -1), "ACHIEVEMENTS");
			Make.Button("btnClose", choice, "btnClose", 100, 100, choice, "Close", 380, 220, -1);

			GameObject failed = Dialog("PlayServicesFailed", root);
			tk2dTextMesh failure = Make.Text("txtFailure", failed, "", 0, 80, -1);
			Labelled(Make.Button("btnOk", failed, "btnOk", 240, 120, failed, "Close", 0, -120, -1), "OK");

			behaviour.playServicesDialog = signIn;
			behaviour.leaderAchievementsDialog = choice;
			behaviour.playServicesFailed = failed;
			behaviour.txtFailure = failure;
			return root;
		}

		static GameObject Dialog(string name, GameObject parent)
		{
			GameObject dialog = Make.Off(name, parent);
			Make.Sprite(dialog, "PopupBackdrop");
			Make.Tween(dialog, OffScreen, 0.3f, iTween.EaseType.easeOutBack);
			return dialog;
		}

		static void Labelled(tk2dButton button, string label)
		{
			Make.Text("Label", button.gameObject, label, 0, 0, -1);
		}

		// The won level's share button and its confirm, in the win window (a prefab: the confirm,
		// saved shown, hides itself as each copy wakes; the button holds it in shareConfirm, but no
		// code opens it). The button's tap (ShareButtonBehaviour.OnClick) sends SHARE_SCORE (the
		// level's score and number) for the feed and shows loading dots in place of "share"; once
		// the post is sent it shows "shared" under the button and greys and disables it; a failure
		// or a cancel puts "share" back. Under-age players don't get the button.
		public static void ShareButton(GameObject window, float x, float y)
		{
			GameObject confirm = Make.Obj("ShareConfirm", window, 0, 0, -30);
			Make.Sprite(confirm, "PopupBackdrop");
			Make.Box(confirm, 900, 600);
			ShareScoreConfirmBehaviour confirmBehaviour = confirm.AddComponent<ShareScoreConfirmBehaviour>();
			confirmBehaviour.txtMessage = Make.Text("txtMessage", confirm, "", 0, 120, -1);
			Labelled(Make.Button("btnOkay", confirm, "btnOkay", 240, 120, confirm, "OnOkay", -200, -160, -1), "SHARE");
			Labelled(Make.Button("btnCancel", confirm, "btnCancel", 240, 120, confirm, "OnCancel", 200, -160, -1), "CANCEL");

			GameObject share = Make.Obj("btnShare", window, x, y, -2);
			Make.Button(share, "btnShare", 300, 120, share, "OnClick");
			ShareButtonBehaviour behaviour = share.AddComponent<ShareButtonBehaviour>();
			behaviour.ShareText = Make.Text("txtShare", share, "SHARE", 0, 0, -1).gameObject;
			behaviour.loadText = Make.Text("txtLoading", share, "...", 100, 0, -1);
			behaviour.loadText.gameObject.SetActive(false);
			behaviour.successText = Make.Text("txtShared", share, "SHARED", 0, -100, -1);
			behaviour.successText.gameObject.SetActive(false);
			behaviour.shareConfirm = confirm;
		}

		// Slots of a friends panel (FacebookUserBehaviour: the friend's picture on "Picture", name and
		// score on "txtName").
		public const int FriendSlots = 4;

		// A panel of the friends who have reached the chosen level (FBUsersContainerBehaviour): its
		// status line, the row of pictures (Users, which it centres as they appear), the no-friends
		// notice and the connect button (shown when Facebook could not be reached). Returns the
		// picture slots, all hidden until loaded.
		public static FacebookUserBehaviour[] FriendsPanel(GameObject parent, string name, float x, float y, float z)
		{
			GameObject panel = Make.Obj(name, parent, x, y, z);
			tk2dTextMesh status = Make.Text("txtStatus", panel, "", 0, 130, -1);
			GameObject users = Make.Obj("Users", panel, 0, 0, -1);
			FacebookUserBehaviour[] slots = new FacebookUserBehaviour[FriendSlots];
			for(int i = 0; i < slots.Length; i++)
			{
				GameObject slot = Make.Off("Friend" + (i + 1), users, -300 + 200 * i, 0, 0);
				Make.Sprite(slot, "FriendFrame");
				GameObject picture = Make.Obj("Picture", slot, 0, 0, -1);
				picture.AddComponent<MeshRenderer>();
				Make.Text("txtName", slot, "", 0, -90, -1);
				slots[i] = slot.AddComponent<FacebookUserBehaviour>();
				slots[i].img = picture;
				slots[i].defaultImage = Make.Texture("FacebookSilhouette");
			}
			GameObject noFriends = Make.Off("NoFriends", panel, 0, 0, -1);
			Make.Sprite(noFriends, "FriendsEmpty");
			tk2dTextMesh noUsers = Make.Text("txtNoUsers", noFriends, "", 0, -60, -1);
			tk2dButton connect = Make.Button("btnConnect", panel, "btnFacebookConnect", 360, 120, panel, "Connect", 0, 0, -1);
			Labelled(connect, "CONNECT");
			connect.gameObject.SetActive(false);

			FBUsersContainerBehaviour container = panel.AddComponent<FBUsersContainerBehaviour>();
			container.usersGO = slots;
			container.StatusText = status;
			container.usersParent = users;
			container.loginContainer = noFriends;
			container.btnConnect = connect;
			container.txtNoUsers = noUsers;
			return slots;
		}
	}
}
