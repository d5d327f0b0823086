using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	// A returning player through the start scene to the menu, with the load panel gone.
	static string ToMenu() {
		Host.NewGame(returning: true);
		Player.Load("start");
		return Host.Run("wait 7");
	}

	// The menu loaded again for the live manager, with the random choices seeded.
	static menuPlayScript Reload(int seed) {
		Random.InitState(seed);
		Player.Load("menu");
		Player.Step();
		return Host.Find<menuPlayScript>();
	}

	// The distance across the board.
	static float Flat(Transform a, Transform b) {
		return Mathf.Sqrt(Mathf.Pow(a.position.x - b.position.x, 2f) + Mathf.Pow(a.position.z - b.position.z, 2f));
	}

	// J2: the menu scales its texts, slides its buttons in, rallies the kings, plays music and asks for consent.
	[Fact]
	public void MenuOpensWithScaledTextsSlidingButtonsRallyMusicAndNotice() {
		Host.NewGame(returning: true);
		Player.Load("start");
		string printed = Host.Run("wait 5.5");
		menuPlayScript menu = Host.Find<menuPlayScript>();
		Assert.Contains("[music] play", printed);
		Assert.True(menu._gdpr1Ob.activeSelf);
		Assert.False(menu._rateOb.activeSelf || menu._gamesOb.activeSelf);
		(Text text, int size)[] sizes = {
			(menu.titleText[0], 154), (menu.titleText[1], 154), (menu.settingsText[0], 77), (menu.settingsText[1], 63),
			(menu.settingsText[2], 60), (menu.gdpr1Text[0], 41), (menu.gdpr1Text[1], 77), (menu.gdpr2Text[0], 49),
			(menu.gdpr2Text[1], 77), (menu.gdpr2Text[2], 77), (menu.rateText[0], 67), (menu.rateText[1], 90), (menu.gameTit, 72)
		};
		foreach((Text text, int size) in sizes) {
			Assert.Equal(size, text.fontSize);
		}
		Assert.All(menu.gameText, t => Assert.Equal(51, t.fontSize));
		Assert.All(menu.butText, t => Assert.Equal(54, t.fontSize));
		// The scene lays every button out at 0.
		for(int i = 0; i < 3; i++) {
			Assert.Equal(-540f, menu.menuStart[i].localPosition.y);
		}
		Assert.Equal(1920f, menu.menuStart[3].localPosition.x);
		Assert.Equal(-1920f, menu.menuStart[4].localPosition.x);

		// Between shots the ball rests next to the king who plays it, on one side and then the other.
		Transform ball = menu._ballTrans;
		List<float> rests = new List<float>();
		Vector3 last = ball.position;
		for(int frame = 0; frame < 180; frame++) {
			Player.Step();
			if(ball.position.Equals(last) && (rests.Count == 0 || rests[rests.Count - 1] != last.x)) {
				rests.Add(last.x);
				Assert.InRange(System.Math.Min(Flat(ball, menu._whiteKingTrans), Flat(ball, menu._blackKingTrans)), 0f, 1.1f);
			}
			last = ball.position;
		}
		Assert.InRange(rests.Count, 5, 7);
		for(int i = 1; i < rests.Count; i++) {
			Assert.NotEqual(rests[i - 1] > 4.125f, rests[i] > 4.125f);
		}
		Assert.All(menu.menuStart, t => Assert.Equal(0f, Vector3.Magnitude(t.localPosition), 3));

		PlayerPrefs.SetInt("hasGDPR", 1);
		menu = Reload(1);
		Assert.Equal("TURN OFF TARGETTED ADS", menu.settingsText[1].text);
		Assert.False(menu._gdpr1Ob.activeSelf);
	}

	// J2: the rate or the games panel opens (1 in 5 each) only after more than one white win, the rate panel only until rated.
	[Fact]
	public void RateOrGamesPanelOpensOnlyAfterTwoWhiteWins() {
		ToMenu();
		int[] Opened(int wins) {
			managerScript._managerInst.whiteWins = wins;
			int[] counts = new int[2];
			for(int seed = 0; seed < 50; seed++) {
				menuPlayScript menu = Reload(seed);
				Assert.False(menu._rateOb.activeSelf && menu._gamesOb.activeSelf);
				counts[0] += menu._rateOb.activeSelf ? 1 : 0;
				counts[1] += menu._gamesOb.activeSelf ? 1 : 0;
			}
			return counts;
		}
		Assert.Equal(new[] { 0, 0 }, Opened(1));
		int[] counts = Opened(2);
		Assert.InRange(counts[0], 4, 18);
		Assert.InRange(counts[1], 4, 18);
		PlayerPrefs.SetInt("hasRated", 1);
		counts = Opened(2);
		Assert.Equal(0, counts[0]);
		Assert.InRange(counts[1], 4, 18);
	}

	// J3: Play loads a match against the computer with the skill picker, 2 Players one without, Tutorial the tutorial; the music fades.
	[Fact]
	public void LoadButtonsPickTheModeAndFadeTheMusic() {
		ToMenu();
		GameObject music = Host.Named("musicOb");
		Host.Run("click Click_Load true", "wait 1.9");
		Assert.True(music.activeSelf);
		Assert.InRange(music.transform.position.z, 50f, 100f);
		string printed = Host.Run("wait 0.2");
		Assert.False(music.activeSelf);
		printed += Host.Run("wait 1");
		Assert.Contains("[scene] newlevel", printed);
		Assert.True(managerScript._managerInst.isSingleplayer);
		Assert.True(Host.Find<newInput>().aiSkillOb.activeSelf);

		Host.Run("click Click_Reload", "wait 7", "click Click_Load false", "wait 3");
		Assert.Equal("newlevel", Player.scene);
		Assert.False(managerScript._managerInst.isSingleplayer);
		Assert.False(Host.Find<newInput>().aiSkillOb.activeSelf);

		Host.Run("click Click_Reload", "wait 7");
		Assert.Contains("[scene] tut", Host.Run("click Click_Tut", "wait 3"));
	}

	// J4: sound off pauses the music and silences clicks, also on the next menu; on again plays both.
	[Fact]
	public void SoundButtonTurnsMusicAndClicksOffAndOn() {
		ToMenu();
		string printed = Host.Run("click Click_Sound", "click Click_Settings");
		Assert.Contains("[music] pause", printed);
		Assert.DoesNotContain("[sound]", printed);
		menuPlayScript menu = Reload(1);
		Assert.False(menu.soundOn.activeSelf);
		printed = Host.Run("wait 1", "click Click_Settings");
		Assert.DoesNotContain("[music]", printed);
		Assert.DoesNotContain("[sound]", printed);
		printed = Host.Run("click Click_Sound");
		Assert.Contains("[music] play", printed);
		Assert.Contains("[sound] click", printed);
		Assert.True(menu.soundOn.activeSelf);
		Assert.Contains("[sound] click", Host.Run("click Click_Settings"));
	}

	// J5: Settings slides its panel in to x 0 and out again.
	[Fact]
	public void SettingsSlidesItsPanelInAndOut() {
		ToMenu();
		Transform panel = Host.Find<menuPlayScript>()._settingsTrans;
		Assert.Equal(1920f, panel.localPosition.x);
		Host.Run("click Click_Settings", "wait 0.3");
		Assert.Equal(0f, panel.localPosition.x);
		Host.Run("click Click_Settings", "wait 0.3");
		Assert.Equal(1920f, panel.localPosition.x);
	}

	// J6: the consent notice and the opt-out reach the stored choice, the label, Unity Ads and the ad requests.
	[Fact]
	public void ConsentChoicesReachTheAdRequests() {
		ToMenu();
		menuPlayScript menu = Host.Find<menuPlayScript>();
		Host.Run("click Click_GDPR1");
		Assert.False(menu._gdpr1Ob.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("hasGDPR"));
		string label = menu.settingsText[1].text;
		Host.Run("click Click_GDPR2");
		Assert.True(menu._gdpr2Ob.activeSelf);
		string printed = Host.Run("click Click_GDPR2Check false");
		Assert.False(menu._gdpr2Ob.activeSelf);
		Assert.DoesNotContain("consent", printed);
		Assert.Equal((1, 0, label), (PlayerPrefs.GetInt("hasGDPR"), PlayerPrefs.GetInt("gdpr"), menu.settingsText[1].text));

		printed = Host.Run("click Click_GDPR2", "click Click_GDPR2Check true");
		Assert.False(menu._gdpr2Ob.activeSelf);
		Assert.Contains("[ads] unity ads consent false", printed);
		Assert.Equal((2, 2, "TURN ON TARGETTED ADS"), (PlayerPrefs.GetInt("hasGDPR"), PlayerPrefs.GetInt("gdpr"), menu.settingsText[1].text));

		// The next launch: the requests are non-personalised and the menu gives Unity Ads the opt-out again.
		Player.Reset();
		Player.Load("start");
		printed = Host.Run("wait 7");
		Assert.Contains("[ads] interstitial loaded npa=1", printed);
		Assert.Contains("[ads] banner Banner loaded at Top npa=1", printed);
		Assert.Contains("[ads] unity ads consent false", printed);
		menu = Host.Find<menuPlayScript>();
		Assert.False(menu._gdpr1Ob.activeSelf);
		Assert.Equal("TURN ON TARGETTED ADS", menu.settingsText[1].text);

		printed = Host.Run("click Click_GDPR2");
		Assert.False(menu._gdpr2Ob.activeSelf);
		Assert.Contains("[ads] unity ads consent true", printed);
		Assert.Equal((1, 1, "TURN OFF TARGETTED ADS"), (PlayerPrefs.GetInt("hasGDPR"), PlayerPrefs.GetInt("gdpr"), menu.settingsText[1].text));
		// The interstitial after the game's ad is requested personalised; the menu keeps the consent.
		printed = Host.Run("click Click_Load false", "wait 3", "click Click_Reload", "wait 7");
		Assert.Contains("[ads] interstitial shown", printed);
		Assert.Contains("[ads] interstitial loaded", printed);
		Assert.DoesNotContain("npa", printed);
		Assert.DoesNotContain("consent", printed);
	}

	// J7: the rate, games and Facebook buttons open their store pages and links.
	[Fact]
	public void LinkButtonsOpenStorePagesAndFacebook() {
		ToMenu();
		string[] games = { "rwc", "sailing", "arshooter", "vball", "lir" };
		managerScript._managerInst.whiteWins = 2;
		menuPlayScript menu = Enumerable.Range(0, 50).Select(Reload).First(m => m._rateOb.activeSelf);
		Assert.Contains("[url] market://details?id=com.example.tennischess", Host.Run("click Click_Rate true"));
		Assert.Equal(1, PlayerPrefs.GetInt("hasRated"));
		Host.Run("click Click_Rate false");
		Assert.False(menu._rateOb.activeSelf);

		menu = Enumerable.Range(0, 50).Select(Reload).First(m => m._gamesOb.activeSelf);
		for(int i = 0; i < 5; i++) {
			Assert.Contains("[url] market://details?id=com.example." + games[i], Host.Run("click Click_Game " + i));
		}
		Assert.DoesNotContain("[url]", Host.Run("click Click_Game 5"));
		Host.Run("click Click_GameClose");
		Assert.False(menu._gamesOb.activeSelf);

		managerScript._managerInst.isAmazon = true;
		Assert.Contains("[url] amzn://apps/android?p=com.example.tennischess", Host.Run("click Click_Rate true"));
		for(int i = 0; i < 5; i++) {
			Assert.Contains("[url] amzn://apps/android?p=com.example." + games[i], Host.Run("click Click_Game " + i));
		}

		// A second tap within the second opens nothing more.
		string printed = Host.Run("click Click_FB", "click Click_FB", "wait 0.9");
		Assert.Single(Regex.Matches(printed, @"\[url\] fb://page/"));
		Assert.DoesNotContain("https://", printed);
		printed = Host.Run("wait 0.2");
		Assert.Contains("[url] https://www.facebook.com/studiopage", printed);
		printed = Host.Run("click Click_FB", "pause", "wait 1.1");
		Assert.Contains("[url] fb://page/", printed);
		Assert.DoesNotContain("https://", printed);
	}

	// J7: the web page opens unless the app lost focus within the second after the tap, not at some earlier time.
	[Fact]
	public void FacebookWebPageOpensAfterAnEarlierPause() {
		ToMenu();
		string printed = Host.Run("pause", "wait 2", "click Click_FB", "wait 1.1");
		Assert.Contains("[url] https://www.facebook.com/studiopage", printed);
	}

	// J17: one banner is requested, sized for a phone or a tablet, hidden by the tutorial and the game, shown again by the menu.
	[Fact]
	public void BannerIsSizedForTheScreenHiddenOutsideTheMenuAndReused() {
		string printed = ToMenu();
		Assert.Contains("[ads] banner Banner loaded at Top", printed);
		printed = Host.Run("click Click_Tut", "wait 3");
		Assert.Contains("[ads] banner Banner hidden", printed);
		printed = Host.Run("click Click_Menu", "wait 3");
		Assert.Contains("[scene] menu", printed);
		Assert.Contains("[ads] banner Banner shown", printed);
		printed = Host.Run("wait 1", "click Click_Load false", "wait 3");
		Assert.Contains("[ads] banner Banner hidden", printed);
		printed = Host.Run("click Click_Reload", "wait 7");
		Assert.Contains("[ads] banner Banner shown", printed);
		Assert.DoesNotContain("banner Banner loaded", printed);

		Host.NewGame(returning: true);
		Screen.width = 2048;
		Screen.height = 1536;
		Screen.dpi = 264f;
		Player.Load("start");
		Assert.Contains("[ads] banner IABBanner loaded at Top", Host.Run("wait 7"));
	}
}
