namespace Host
{
	// The slot machine bonus: _MainGameBehaviour shows the window (Assets.SlotMachineWindow) at the end
	// of a level where tokens were collected.
	public static partial class GameScene
	{
		static partial void BuildSlotMachine()
		{
			MainGame.slotMachineWindowPrefab = Assets.SlotMachineWindow;
		}
	}
}
