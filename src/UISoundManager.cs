using UnityEngine;

/// <summary>
/// The sounds of the menus' buttons.
/// </summary>
public class UISoundManager {

	public const string BUTTON_CLICK_SOUND = "01_ui_generic_1";

	public static void PlayButtonClick() {
		SoundEffectManager.Instance.playSoundByName(BUTTON_CLICK_SOUND);
	}
}
