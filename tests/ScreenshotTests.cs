using UnityEngine;
using Xunit;

public class ScreenshotTests {
	// J19: each Space press saves the next numbered screenshot.
	[Fact]
	public void SpaceSavesNumberedScreenshots() {
		Host.NewGame();
		Player.Load("start");
		string printed = Host.Run("key space", "wait 0.1", "key space");
		Assert.Matches(@"(?s)\[screenshot\] \S*/0\.png.*\[screenshot\] \S*/1\.png", printed);
	}
}
