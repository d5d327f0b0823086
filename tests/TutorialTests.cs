using UnityEngine;
using Xunit;

public class TutorialTests {
	// A new player, in the tutorial after the splash.
	static tutScript StartTutorial() {
		Host.NewGame();
		Player.Load("start");
		Assert.Contains("[scene] tut", Host.Run("wait 6"));
		return Host.Find<tutScript>();
	}

	// J15: each step's input leads on to the next text, the opponent's shots play by themselves, the
	// finish screen ends it; Click_Menu marks it seen, so the next start goes to the menu.
	[Fact]
	public void StepsRunToTheFinishAndTheNextStartGoesToTheMenu() {
		tutScript tut = StartTutorial();
		string[][] steps = {
			new[] { "drag -9 0 -1 -3", "TAP THE QUEEN" },
			new[] { "tap -1 -7", "SWIPE TO SERVE, THE BALL WILL BE HIT DOUBLE THE DISTANCE A PIECE MOVES" },
			new[] { "swipe -1 -7", "wait 3", "PERFECT! DRAG THE BALL AGAIN TO\nSET UP ANOTHER SERVE" },
			new[] { "drag -9 0 1 -1", "TAP THE BISHOP" },
			new[] { "tap 5 -5", "SWIPE AGAIN TO SERVE. HITTING A PIECE REMOVES IT FROM THE BOARD" },
			new[] { "swipe 5 -5", "wait 3", "AWESOME!" },
			new[] { "wait 3", "NOW LET'S RETURN A SHOT.\nTAP YOUR ROOK" },
			new[] { "tap 7 -3", "SWIPE TO RETURN THE BALL AND\nREMOVE THE OPPONENT ROOK" },
			new[] { "swipe 7 -3", "wait 3", "NICE ONE!" },
			new[] { "wait 3", "SOMETIMES A GOOD RETURN IS NOT AVAILABLE. TAP TO SELECT YOUR BISHOP" },
			new[] { "tap 3 -7", "IF A PIECE CAN MAKE A RETURN, TAP THE GREEN TARGET TO REPOSITION INSTEAD" },
			new[] { "tap -1 -3", "wait 3", "KNIGHTS HIT THE BALL THE SAME DISTANCE AS THEIR JUMP, SWIPE TO SEE" },
			new[] { "swipe 0 0", "wait 3", "PAWNS ALWAYS HIT TWO SQUARES, EVEN AFTER A DOUBLE FIRST MOVE" }
		};
		foreach(string[] step in steps) {
			Host.Run(step[..^1]);
			Assert.Equal(step[^1], tut.tutText.text);
		}
		Assert.False(tut.finishScreen.activeSelf);
		Host.Run("swipe 0 0", "wait 3");
		Assert.True(tut.finishScreen.activeSelf);
		Assert.False(tut.tutText.transform.parent.gameObject.activeSelf);

		Assert.Contains("[sound] click", Host.Run("click Click_Menu"));
		Assert.Equal(1, PlayerPrefs.GetInt("hasTutted"));
		Assert.Contains("[scene] menu", Host.Run("wait 3"));
		Player.Reset();
		Player.Load("start");
		Assert.Contains("[scene] menu", Host.Run("wait 6"));
	}

	// J15: a drop beside the target square or off the board puts the ball back and keeps the step, a
	// drop anywhere in the target square counts; taps and swipes count only on the steps that ask
	// for them, and not while a shot plays.
	[Fact]
	public void OnlyTheInputAStepAsksForLeadsOn() {
		tutScript tut = StartTutorial();
		Transform ball = tut._ballTrans;
		string first = tut.tutText.text;
		foreach(string drop in new[] { "drag -9 0 -2.4 -3", "drag -9 0 -12 -3" }) {
			Host.Run(drop);
			Assert.Equal(new Vector3(-9, -0.5f, 0), ball.position);
			Assert.True(tut._handServe.activeSelf);
			Assert.Equal(first, tut.tutText.text);
		}
		// x -2.4 snaps to square -3, x -1.6 and z -3.6 to square (-1,-3).
		Host.Run("drag -9 0 -1.6 -3.6", "swipe -1 -7");
		Assert.Equal(new Vector3(-1, -0.5f, -3), ball.position);
		Assert.Equal("TAP THE QUEEN", tut.tutText.text);
		Host.Run("tap -1 -7", "tap -1 -7");
		Assert.StartsWith("SWIPE TO SERVE", tut.tutText.text);
		// A second swipe during the shot would play it twice.
		Host.Run("swipe -1 -7", "swipe -1 -7", "wait 3");
		Assert.StartsWith("PERFECT!", tut.tutText.text);
	}

	// J15: Click_Pause toggles the pause screen; Click_Sound switches the icon and the manager's
	// sound, clicking only when it turns sound on; a tutorial started with sound off shows it off.
	[Fact]
	public void PauseAndSoundButtons() {
		tutScript tut = StartTutorial();
		managerScript manager = managerScript._managerInst;
		Assert.Contains("[sound] click", Host.Run("click Click_Pause"));
		Assert.True(tut.pauseScreen.activeSelf);
		Assert.DoesNotContain("[sound]", Host.Run("click Click_Sound", "click Click_Pause"));
		Assert.False(tut.pauseScreen.activeSelf);
		Assert.False(tut.soundOn.activeSelf);
		Assert.False(manager.isSoundOn);
		Assert.DoesNotContain("[sound]", Host.Run("drag -9 0 -1 -3", "tap -1 -7", "swipe -1 -7", "wait 3"));

		Host.Run("click Click_Menu", "wait 3", "click Click_Tut", "wait 3");
		tut = Host.Find<tutScript>();
		Assert.False(tut.soundOn.activeSelf);
		Assert.Contains("[sound] click", Host.Run("click Click_Sound"));
		Assert.True(tut.soundOn.activeSelf);
		Assert.True(manager.isSoundOn);
	}
}
