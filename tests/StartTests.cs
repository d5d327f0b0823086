using UnityEngine;
using Xunit;

public class StartTests {
	// J1: after the splash and "LOADING ...", a new player reaches the tutorial, a returning one the
	// menu; the loading panel slides away once the new scene starts.
	[Fact]
	public void SplashLeadsNewPlayersToTheTutorialAndReturningOnesToTheMenu() {
		Host.NewGame();
		Player.Load("start");
		managerScript manager = Host.Find<managerScript>();
		Host.Run("wait 3.5");
		Assert.Equal("LOADING ...", manager.loadText.text);
		Assert.True(manager._loadTrans.gameObject.activeSelf);
		Assert.Equal(0f, manager._loadTrans.localPosition.x);
		Assert.Equal("start", Player.scene);
		string printed = Host.Run("wait 2");
		Assert.Contains("[scene] tut", printed);
		Host.Run("wait 0.2");
		Assert.True(manager._loadTrans.localPosition.x > 0f);
		Host.Run("wait 0.5");
		Assert.False(manager._loadTrans.gameObject.activeSelf);

		Host.NewGame(returning: true);
		Player.Load("start");
		Assert.Contains("[scene] menu", Host.Run("wait 6"));
	}
}
