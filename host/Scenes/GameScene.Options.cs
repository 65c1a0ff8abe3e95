using UnityEngine;

namespace Host
{
	// In play: the HUD's options button (OptionsButtonBehaviour, top right) opens the options window,
	// the one the menu has (MainMenuScene.BuildOptionsWindow), which pauses the level while it is
	// open. _MainGameBehaviour opens the same window on the back and menu keys (its optionsMenu).
	// Both hang from the HUD's anchors under UI, so they stay on screen while the camera climbs.
	public static partial class GameScene
	{
		public static GameObject OptionsMenu;

		static partial void BuildOptions()
		{
			OptionsMenu = Make.Off("OptionsMenu", MiddleCenter, 0, 0, -300);
			MainMenuScene.BuildOptionsWindow(OptionsMenu);

			GameObject button = Make.Obj("btnOptions", UpperRight, -110, -110, -50);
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
