/// <summary>
/// Holds string constants naming UI events, and each constant's value is the same text as its name.
/// They cover queue movement, the scare meter and terrometer animations, the target score, turn
/// counter and timer, talisman confirmation and purchase, the store and money display, popups and
/// window queueing, level intro and splash screens, the back button, and an ad being shown.
/// </summary>
public class UIEvent
{
    public const string QUEUE_MOVING = "QUEUE_MOVING";
    public const string QUEUE_MOVED = "QUEUE_MOVED";


    public const string HIDE_SCARE_METER = "HIDE_SCARE_METER";
    public const string SCARE_METER_MAIN_BAR_MOVE_COMPLETE = "SCARE_METER_MAIN_BAR_MOVE_COMPLETE";
    public const string SCARE_METER_BANK_BAR_MOVE_COMPLETE = "SCARE_METER_BANK_BAR_MOVE_COMPLETE";
    public const string UPDATE_SCARE_METER_CAPS = "UPDATE_SCARE_METER_CAPS";
    public const string DISPLAY_TARGET_SCORE = "DISPLAY_TARGET_SCORE";
    public const string DISPLAY_TURN_COUNTER = "DISPLAY_TURN_COUNTER";
    public const string START_TIMER = "START_TIMER";
    public const string CONFIRM_USE_TALISMAN = "CONFIRM_USE_TALISMAN";
    public const string CONFIRM_PURCHASE_TALISMAN_TIER = "CONFIRM_PURCHASE_TALISMAN_TIER";
    public const string CANCEL_USE_TALISMAN = "CANCEL_USE_TALISMAN";
    public const string TERROMETER_TIER_BAR_MOVE_COMPLETE = "TERROMETER_TIER_BAR_MOVE_COMPLETE";
    public const string TERROMETER_SKULL_BURST_COMPLETE = "TERROMETER_SKULL_BURST_COMPLETE";
    public const string SHOW_STORE = "SHOW_STORE";
    public const string HIDE_STORE = "HIDE_STORE";
    public const string UPDATE_MONEY = "UPDATE_MONEY";
    public const string WIN_SCREEN_DISPLAYED = "WIN_SCREEN_DISPLAYED";
    public const string HIDE_SPLASH = "HIDE_SPLASH";
    public const string SHOW_BOOBUCKS_WARNING = "SHOW_BOOBUCKS_WARNING";
    public const string POPUP_TWEEN_COMPLETE = "POPUP_TWEEN_COMPLETE";
    public const string ADD_NEW_WINDOW_TO_QUEUE = "ADD_NEW_WINDOW_TO_QUEUE";
    public const string SHOW_LEVEL_INTRO = "SHOW_LEVEL_INTRO";
    public const string LEVEL_INTRO_COMPLETE = "LEVEL_INTRO_COMPLETE";
    public const string SHOW_GAME_SPLASH = "SHOW_GAME_SPLASH";

    public const string DISABLE_BACK_BUTTON = "DISABLE_BACK_BUTTON";
    public const string ENABLE_BACK_BUTTON = "ENABLE_BACK_BUTTON";

    public const string SUPERSONIC_AD_SHOWING = "SUPERSONIC_AD_SHOWING";
}
