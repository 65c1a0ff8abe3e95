using UnityEngine;

namespace Host
{
	// The level's objective and its end: at the top of the screen, right of the level number, the
	// objective's counter (LevelObjectivesUIBehaviour shows only the one the level's objective
	// asks for): the clock of a timed level (LevelTimerBehaviour), the moves left of a turn limit
	// level (MoveCounterBehaviour) or the score to reach (TargetScoreBehaviour), each with its icon,
	// both pulsing when time or moves run low; at the top left, under the floor counter, the back
	// button that leaves the level (InGameBackButtonBehaviour) and the restart button
	// (RestartButtonBehaviour); and the win and lose windows (Assets.LevelEnd.cs) handed to the
	// level's object.
	public static partial class GameScene
	{
		static partial void BuildLevelEnd()
		{
			tk2dSprite icon;
			ObjectiveCounter("Timer", LevelObjectivesUIBehaviour.TYPE.LEVEL_TIMER, "TimerIcon", "txtTime", out icon).AddComponent<LevelTimerBehaviour>().icon = icon;
			ObjectiveCounter("MoveCounter", LevelObjectivesUIBehaviour.TYPE.LEVEL_MOVES_LEFT, "MovesIcon", "txtMoves", out icon).AddComponent<MoveCounterBehaviour>().icon = icon;
			ObjectiveCounter("TargetScore", LevelObjectivesUIBehaviour.TYPE.TARGET_SCORE, "TargetIcon", "txtTarget", out icon).AddComponent<TargetScoreBehaviour>().icon = icon;

			GameObject back = Make.Obj("btnBack", UpperLeft, 110, -420, -50);
			back.AddComponent<InGameBackButtonBehaviour>();
			Make.Button(back, "btnInGameBack", 140, 140, back, "ButtonClick");
			GameObject restart = Make.Obj("btnRestart", UpperLeft, 270, -420, -50);
			restart.AddComponent<RestartButtonBehaviour>();
			Make.Button(restart, "btnRestart", 140, 140, restart, "ButtonClick");

			MainGame.retryWindowPrefab = Assets.WinWindow;
			MainGame.loseWindowPrefab = Assets.LoseWindow;
		}

		// One counter: its slot object, an icon and the label; the icon and the label each have a
		// pulse (the default clip of their Animation) and the colour and scale the pulse drives.
		static GameObject ObjectiveCounter(string name, LevelObjectivesUIBehaviour.TYPE type, string iconSprite, string labelName, out tk2dSprite icon)
		{
			GameObject slot = Make.Obj(name, UpperCenter, 0, -90, -20);
			slot.AddComponent<LevelObjectivesUIBehaviour>().MyType = type;
			icon = Make.Sprite("Icon", slot, iconSprite, -110, 0, -1);
			Make.Anim(icon.gameObject, Make.Clip(name + "IconPulse", 0.5f));
			icon.gameObject.AddComponent<AnimatableSprite>();
			GameObject label = Make.Obj(labelName, slot, 40, 0, -1);
			Make.Text(label, "");
			Make.Anim(label, Make.Clip(name + "Pulse", 0.5f));
			label.AddComponent<AnimatableText>();
			return label;
		}
	}
}
