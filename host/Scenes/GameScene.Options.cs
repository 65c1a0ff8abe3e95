using UnityEngine;

namespace Host
{
	// In play: the HUD's options button (OptionsButtonBehaviour) opens the options window, the one
	// the menu has (MainMenuScene.BuildOptionsWindow), which pauses the level while it is open.
	// _MainGameBehaviour opens the same window on the back and menu keys (its optionsMenu). Their
	// anchors hang from the HUD's layer (UI), so they stay on screen while the camera climbs.
	public static partial class GameScene
	{
		public static GameObject OptionsMenu;

		static partial void BuildOptions()
		{
			GameObject middle = Shared.Anchor("OptionsAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, UI);
			OptionsMenu = Make.Off("OptionsMenu", middle, 0, 0, -300);
			MainMenuScene.BuildOptionsWindow(OptionsMenu);

			GameObject upperRight = Shared.Anchor("OptionsButtonAnchor", ScaledTk2dCameraAnchor.Anchor.UpperRight, Camera, UI);
			GameObject button = Make.Obj("btnOptions", upperRight, -110, -110, -50);
			button.AddComponent<OptionsButtonBehaviour>().optionsMenuGameObject = OptionsMenu;
			Make.Button(button, "btnOptions", 140, 140, button, "ShowOptionsMenu");

			// The level's own object (built by the board part, before this one) opens the same
			// window on the back and menu keys.
			foreach(GameObject root in EngineHost.Roots())
			{
				_MainGameBehaviour main = root.GetComponentInChildren<_MainGameBehaviour>();
				if(main != null)
				{
					main.optionsMenu = OptionsMenu;
				}
			}
		}
	}
}
