/*
 * Loads the opening scene and checks that the main menu buttons appear only after the fade and
 * that no exception is logged.
 */
using Headless;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void OpeningFadesThenShowsTheMainMenu()
	{
		UnityEngine.Application.LoadLevel("Opening");
		Host.Run(1);
		// Labels are matched with their quotes, so only an exact button name counts.
		Assert.DoesNotContain("\"CAMPAIGN\"", Host.Screen());
		Host.Run(4);
		string screen = Host.Screen();
		foreach (string button in new[] { "CAMPAIGN", "ARCADE", "PUZZLE", "SCORES" })
			Assert.Contains("\"" + button + "\"", screen);
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
