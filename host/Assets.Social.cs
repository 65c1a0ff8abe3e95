namespace Host
{
	// Facebook in the level's prefabs: the win window (Assets.LevelEnd.cs, registered before this)
	// gets the share button and its confirm.
	public static partial class Assets
	{
		static partial void RegisterSocial()
		{
			if(WinWindow != null)
			{
				SocialWindows.ShareButton(WinWindow, 0, -200);
			}
		}
	}
}
