using GoogleMobileAds.Android.Mediation.Chartboost;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Mediation;
using UnityEngine;
using Xunit;

public class GuiTests {
	// A returning player in a match; with noFill no ad request is filled from the start on.
	static guiScript StartMatch(bool noFill = false) {
		Host.NewGame(returning: true);
		MobileAds.noFill = noFill;
		Player.Load("start");
		Assert.Contains("[scene] newlevel", Host.Run("wait 6", "click Click_Load true", "wait 4"));
		return Host.Find<guiScript>();
	}

	// J16: Click_Reload shows "AD LOADING ...", the interstitial, then "THANK YOU!" and the menu; the
	// closed ad is destroyed and the next one requested.
	[Fact]
	public void ReloadShowsTheAdThenThanksAndTheMenu() {
		StartMatch();
		managerScript manager = managerScript._managerInst;
		Host.Run("click Click_Reload");
		Assert.True(manager._loadTrans.gameObject.activeSelf);
		Assert.Equal("AD LOADING ...", manager.loadText.text);
		Assert.Matches(@"(?s)interstitial shown.*closed.*destroyed.*interstitial loaded", Host.Run("wait 2.5"));
		Host.Run("wait 1");
		Assert.Equal("THANK YOU!", manager.loadText.text);
		Assert.Contains("[scene] menu", Host.Run("wait 2.5"));
	}

	// J16: with no ad filled, Click_Reload asks for another, shows "AD FAILED" and loads the menu.
	[Fact]
	public void ReloadWithoutAnAdShowsAdFailedAndTheMenu() {
		StartMatch(noFill: true);
		managerScript manager = managerScript._managerInst;
		string printed = Host.Run("click Click_Reload", "wait 3.5");
		Assert.Matches(@"(?s)No ad found.*interstitial no fill", printed);
		Assert.DoesNotContain("shown", printed);
		Assert.Equal("AD FAILED", manager.loadText.text);
		Assert.Contains("[scene] menu", Host.Run("wait 2.5"));
	}

	// J16: Click_Pause toggles the pause screen; Click_Game and Click_Sound work as in the menu.
	[Fact]
	public void PauseGameAndSoundButtons() {
		guiScript gui = StartMatch();
		managerScript manager = managerScript._managerInst;
		Assert.Contains("[sound] click", Host.Run("click Click_Pause"));
		Assert.True(gui.pauseScreen.activeSelf);
		Host.Run("click Click_Pause");
		Assert.False(gui.pauseScreen.activeSelf);

		string[] games = { "rwc", "sailing", "arshooter", "vball", "lir" };
		foreach(bool amazon in new[] { false, true }) {
			manager.isAmazon = amazon;
			string store = amazon ? "amzn://apps/android?p=" : "market://details?id=";
			for(int i = 0; i < 5; i++) {
				Assert.Contains("[url] " + store + "com.example." + games[i] + "\n", Host.Run("click Click_Game " + i));
			}
		}
		Assert.DoesNotContain("[url]", Host.Run("click Click_Game 5"));

		Assert.DoesNotContain("[sound]", Host.Run("click Click_Sound"));
		Assert.False(gui.soundOn.activeSelf);
		Assert.False(manager.isSoundOn);
		Player.Load("newlevel");
		Host.Run("wait 0.1");
		gui = Host.Find<guiScript>();
		Assert.False(gui.soundOn.activeSelf);
		Assert.Contains("[sound] click", Host.Run("click Click_Sound"));
		Assert.True(gui.soundOn.activeSelf);
		Assert.True(manager.isSoundOn);
	}

	// J20: the mediation factories give the Android clients, and the consent chosen in the menu
	// reaches the Unity Ads client.
	[Fact]
	public void MediationClientsTakeTheConsent() {
		Assert.Same(UnityAdsClient.Instance, UnityAdsClientFactory.UnityAdsInstance());
		Assert.Same(ChartboostClient.Instance, ChartboostClientFactory.ChartboostInstance());
		Host.NewGame(returning: true);
		Player.Load("start");
		Host.Run("wait 6");
		Assert.Contains("[ads] unity ads consent false", Host.Run("click Click_GDPR2", "click Click_GDPR2Check true"));
	}
}
