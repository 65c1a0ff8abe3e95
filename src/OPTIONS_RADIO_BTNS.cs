/// <summary>
/// The ids of the options menu's toggles (OptionsRadioButton.id).
/// </summary>
public enum OPTIONS_RADIO_BTNS
{
	MUSIC_ON,
	SOUND_ON,
	TUTORIAL_ON
}
