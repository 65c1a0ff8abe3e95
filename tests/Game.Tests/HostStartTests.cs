using Xunit;

public class HostStartTests
{
	// A first start: the splash, the age check, then the main menu (a restart's profile: ProfileTests).
	[Fact]
	public void StartGoesThroughSplashAndAgeCheckToMainMenu()
	{
		string output = new HostSession().Run("wait 8\nshow\n");
		Assert.Contains("Terms: age check answered, criteria met", output);
		Assert.Contains("scene: MainMenu", output);
		Assert.Contains("MiddleCenterAnchor/MainMenuScreen", output);
	}
}
