using Xunit;

public class HostStartTests
{
	[Fact]
	public void HostPrintsUsage()
	{
		Assert.Equal(0, Host.Program.Main(new string[0]));
	}
}
