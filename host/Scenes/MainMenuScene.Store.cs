using UnityEngine;

namespace Host
{
	// The main menu's store: the overlay (StoreOverlay, apart from the `Store` screen so that it
	// hears STORE_OPEN whichever screen shows, and in front of them all, the level brief's talisman
	// picker included), and the Boo Bucks button at the top of the menu (the player's Boo Bucks; a
	// tap opens the store on its Boo Bucks page; its backdrop shows only on the menu's main screen).
	public static partial class MainMenuScene
	{
		public static StoreBehaviour StoreOverlay;

		static partial void BuildStore()
		{
			StoreOverlay = StoreScreen.Build(StoreOverlayObject);

			GameObject button = Make.Obj("BooBucksButton", UpperCenter, -760, -110, -50);
			GameObject background = Make.Sprite("Background", button, "BooBucksButtonBackdrop", 0, 0, 1).gameObject;
			Make.Sprite("Coin", button, "BooBucksCoin", -120, 0, 0);
			button.AddComponent<BooBucksBehavour>()._txtBooBucks = Make.Text("txtBooBucks", button, "0", 40, 0, -1);
			Make.Sprite("Plus", button, "btnPlus", 190, 0, -1);
			BooBucksStoreButton store = button.AddComponent<BooBucksStoreButton>();
			Make.Button(button, "BooBucksButton", 460, 120, button, "Store");
			store.storeScreen = StoreOverlay;
			store.bgContainer = background;
		}
	}
}
