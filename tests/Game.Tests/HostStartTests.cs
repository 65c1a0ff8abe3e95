using Xunit;

public class HostStartTests
{
	[Fact]
	public void StartGoesThroughSplashAndAgeCheckToMainMenuAndKeepsProfile()
	{
		HostSession first = new HostSession();
		string output = first.Run("wait 8\nconsole BigSpender\nshow\nquit\n");
		Assert.Contains("Terms: age check answered, criteria met", output);
		Assert.Contains("scene: MainMenu", output);
		Assert.Contains("MiddleCenterAnchor/MainMenuScreen", output);

		string again = new HostSession(first.PrefsFile).Run("wait 8\nconsole GetPlayerProfileData\n");
		Assert.Contains("Money: 1000000", again);
	}
}
