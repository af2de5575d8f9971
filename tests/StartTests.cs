using Xunit;

public class StartTests
{
	[Fact]
	public void StartDrawsTheMainScreen()
	{
		string shown = new Play().Do("show");
		Assert.Contains("Label \"Training Mineral\"", shown);
		Assert.Contains("Label \"100/100\"", shown);
		Assert.Matches("Box \"\\$0 +DMG: 3 +DPS: 0\" Header", shown);
		foreach (string panel in new[] { "Shop", "Miners", "Blacksmith", "Profile", "Options", "Achievement", "HelpFile" })
		{
			Assert.Contains("Toggle \"\" toggle_" + panel + " off", shown);
		}
		Assert.DoesNotContain("banner", shown);
	}
}
