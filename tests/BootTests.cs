using Xunit;

public class BootTests
{
	[Fact]
	public void StartRunsInitWhichOpensStartMenu()
	{
		using (HostFixture f = new HostFixture())
			Assert.Contains("scene: StartMenu", f.Run("show"));
	}
}
