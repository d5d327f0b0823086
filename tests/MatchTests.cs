using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests {
	// A returning player's match, through the start scene and the menu: single player or two.
	static newInput Match(bool single) {
		Host.NewGame(returning: true);
		Player.Load("start");
		Host.Run("wait 6", "click Click_Load " + single, "wait 4");
		return Host.Find<newInput>();
	}

	static positionScript Piece(float x, float z) {
		return Player.behaviours.OfType<positionScript>().First(p => p.tag != "dead" && p.transform.localPosition.x == x && p.transform.localPosition.z == z);
	}

	static string[] Shown(string tag) {
		return Player.objects.Where(g => g.activeSelf && g.tag == tag).Select(g => g.transform.localPosition.ToString()).ToArray();
	}

	// J8: a match opens with the banner hidden, the picker only against the computer, the bonus
	// texts, no markers and white to serve.
	[Fact]
	public void MatchOpensWithWhiteToServe() {
		foreach(bool single in new[] { true, false }) {
			Host.NewGame(returning: true);
			Player.Load("start");
			Host.Run("wait 6");
			string printed = Host.Run("click Click_Load " + single, "wait 4");
			newInput game = Host.Find<newInput>();
			Assert.Matches(@"\[scene\] newlevel\s+\[ads\] banner Banner hidden", printed);
			Assert.Equal(single, game.aiSkillOb.activeSelf);
			for(int i = 0; i < 3; i++) {
				Assert.Contains(game.butWhite[i].GetComponentInChildren<UnityEngine.UI.Text>().text, game.bonusText.Skip(2 * i).Take(2));
				Assert.Contains(game.butBlack[i].GetComponentInChildren<UnityEngine.UI.Text>().text, game.bonusText.Skip(2 * i).Take(2));
			}
			Assert.Empty(Shown("serveok").Concat(Shown("serveokBlack")).Concat(Shown("squares_white")));
			Assert.True(game.whiteServeInd.activeSelf);
			Assert.False(game.blackServeInd.activeSelf);
		}
	}

	// J9: the server's drag leaves the ball only on an empty square of its own half.
	[Fact]
	public void ServeLandsOnlyOnAnEmptySquareOfTheServersHalf() {
		newInput game = Match(false);
		Host.Run("drag -9 0 -1 -5", "drag -9 0 -1 1", "drag -9 0 9 -3");
		Assert.Equal("(-9, -0.5, 0)", game._ballTrans.localPosition.ToString());
		// The drags showed the markers on the empty squares of white's half.
		string[] shown = Shown("serveok");
		Assert.Equal(16, shown.Length);
		Assert.All(shown, s => Assert.Matches(@", -[13]\)$", s));
		Host.Run("drag -9 0 7 -1");
		Assert.Equal("(7, -0.5, -1)", game._ballTrans.localPosition.ToString());
		Assert.Empty(Shown("serveok"));
	}

	// J10: a tapped piece shows its moves and landing; a swipe hits the serve, a tap on the
	// ball's square hits a return, and the turn passes.
	[Fact]
	public void SelectedPieceHitsTheBallToItsLanding() {
		newInput game = Match(false);
		Host.Run("drag -9 0 -3 -3", "tap -5 -7");
		Assert.Equal("(-5, 3, -7)", game.selectLight.position.ToString());
		Assert.Equal(new[] { "(-3, 1.05, -3)", "(-7, 1.05, -3)" }, Shown("squares_white"));
		GameObject[] marks = Player.objects.Where(g => g.activeSelf && g.tag == "squares_white").ToArray();
		Assert.Equal(new[] { game.cantHitMat, game.hitMat }, marks.Select(m => m.GetComponent<Renderer>().material));
		Assert.Equal("(-1, 1.05, 1)", game._hitSquareTrans.localPosition.ToString());
		Assert.True(game.canHit);
		Host.Run("tap -2.6 -2.6", "wait 1.5");
		Assert.Equal("(-3, -0.5, -3)", game._ballTrans.localPosition.ToString());
		// A knight carries the ball one more step of its jump.
		Host.Run("swipe -5 -7", "wait 1.5");
		Assert.Equal("(-1, -0.5, 1)", game._ballTrans.localPosition.ToString());
		Assert.Equal(2, Piece(-3, -3).pieceType);
		// Black's turn: white's pieces no longer answer, nor does a piece out of reach, by swipe
		// or by a tap on the ball's square.
		Host.Run("tap -1 -5");
		Assert.Equal("(1, 3, -20)", game.selectLight.position.ToString());
		Host.Run("tap 5 7", "swipe 5 7", "wait 1.5", "tap -0.6 1.4", "wait 1.5");
		Assert.Equal("(-1, -0.5, 1)", game._ballTrans.localPosition.ToString());
		// A black pawn sends the ball 4 toward white.
		Host.Run("tap -1 5", "tap -0.6 1.4", "wait 1.5");
		Assert.Equal("(-1, -0.5, -3)", game._ballTrans.localPosition.ToString());
		// A pawn doubles the x offset.
		Host.Run("tap 1 -5", "tap -0.6 -2.6", "wait 1.5");
		Assert.Equal("(-5, -0.5, 1)", game._ballTrans.localPosition.ToString());
		Assert.Equal(0, Piece(-1, -3).pieceType);
	}

	// J11: a move to an empty square gives the point away; a serve onto a piece no one can cover
	// knocks it over and is an ace; the server changes after the first point, then every two.
	[Fact]
	public void PointsScoreAndTheServerChanges() {
		newInput game = Match(false);
		Host.Run("drag -9 0 -1 -3", "tap -1 -5", "swipe -1 -5", "wait 1.5");
		Assert.Equal("(-1, -0.5, 1)", game._ballTrans.localPosition.ToString());
		Host.Run("tap 5 7", "tap 7 3", "wait 1");
		Assert.Equal(2, Piece(7, 3).pieceType);
		Assert.Equal("1 - 0", game.scoreText.text);
		Assert.True(game.scoreText.transform.parent.gameObject.activeSelf);
		Assert.False(game.aceText.gameObject.activeSelf);
		Assert.True(game.blackServeInd.activeSelf);
		Assert.False(game.whiteServeInd.activeSelf);
		// Black serves: not on its own piece nor on white's half.
		Host.Run("wait 2", "drag -9 0 1 5", "drag -9 0 1 -3");
		Assert.Equal("(-9, -0.5, 0)", game._ballTrans.localPosition.ToString());
		Host.Run("drag -9 0 1 3", "tap 1 5", "swipe 1 5", "wait 1.5", "tap -5 -5", "tap -5 -1", "wait 3");
		Assert.Equal("1 - 1", game.scoreText.text);
		Assert.True(game.blackServeInd.activeSelf);
		GameObject pawn = Piece(-5, -1).gameObject;
		Host.Run("drag -9 0 -5 3", "tap -5 5", "swipe -5 5", "wait 1.5");
		Assert.Equal("dead", pawn.tag);
		Assert.DoesNotContain(pawn, game.whiteList);
		Assert.Equal("1 - 2", game.scoreText.text);
		Assert.Equal("1", game.whiteScoreText.text);
		Assert.Equal("2", game.blackScoreText.text);
		Assert.True(game.aceText.gameObject.activeSelf);
		Assert.True(game.whiteServeInd.activeSelf);
		Host.Run("wait 1");
		Assert.False(pawn.activeSelf);
		// A bishop doubles both offsets, out of black's half: the point goes to black.
		Host.Run("wait 1", "drag -9 0 -5 -5", "tap -3 -7", "swipe -3 -7");
		Assert.True(Lands(game, "(-9, -0.5, -1)"));
		Host.Run("wait 0.5");
		Assert.Equal("1 - 3", game.scoreText.text);
	}

	// Whether the ball rests on a square for a frame within two seconds.
	static bool Lands(newInput game, string at) {
		for(int frame = 0; frame < 60; frame++) {
			Player.Step();
			if(game._ballTrans.localPosition.ToString() == at) {
				return true;
			}
		}
		return false;
	}

	// J11: the side whose last piece is knocked over loses the game, and input stops.
	[Fact]
	public void KnockingOverTheLastPieceWinsTheGame() {
		newInput game = Match(false);
		Host.Run("drag -9 0 -1 -3", "tap 1 -5", "swipe 1 -5", "wait 1.5", "tap -5 5", "tap -4.6 1.4", "wait 1.5");
		positionScript last = Piece(-5, 1);
		// The other black pieces have gone in earlier rallies.
		foreach(GameObject piece in game.blackList.Where(p => p != last.gameObject)) {
			piece.tag = "dead";
			piece.SetActive(false);
		}
		Host.Run("tap -5 -5", "tap -4.6 -2.6", "wait 2.5");
		Assert.False(last.gameObject.activeSelf);
		Assert.Equal("WHITE WINS!", game.finishText.text);
		Assert.True(game.finishText.gameObject.activeSelf);
		Assert.True(game.menuText.transform.parent.gameObject.activeSelf);
		Assert.Equal(1, managerScript._managerInst.whiteWins);
		Assert.Equal("1", game.whiteGamesText.text);
		Host.Run("wait 3", "tap -7 -5");
		Assert.Equal("(1, 3, -20)", game.selectLight.position.ToString());
	}

	// One point in two players for the given winner: the server's pawn serves in and the
	// receiver's knight steps aside, or the server's knight serves out.
	static void Point(newInput game, bool whiteWins) {
		bool white = game.whiteServeInd.activeSelf;
		int s = white ? -1 : 1;
		positionScript[] own = Player.behaviours.OfType<positionScript>().Where(p => p.tag == (white ? "piece_white" : "piece_black")).ToArray();
		Vector3 at, ball;
		if(white == whiteWins) {
			at = own.Where(p => p.pieceType == 0).Select(p => p.transform.localPosition)
				.First(v => v.x * v.x < 49 && v.z * s >= 3 && !own.Any(p => p.transform.localPosition.x == v.x && p.transform.localPosition.z == v.z - 2 * s));
			ball = at - new Vector3(0, 0, 2 * s);
		} else {
			at = own.First(p => p.pieceType == 2 && p.transform.localPosition.x < 0).transform.localPosition;
			ball = at.x == -5 ? new Vector3(-7, 0, 3 * s) : new Vector3(-5, 0, 7 * s);
		}
		string score = game.scoreText.text;
		Host.Run($"drag -9 0 {ball.x} {ball.z}", $"tap {at.x} {at.z}", $"swipe {at.x} {at.z}", "wait 1.5");
		if(game.scoreText.text == score) {
			positionScript knight = Player.behaviours.OfType<positionScript>().First(p => p.tag == (white ? "piece_black" : "piece_white") && p.pieceType == 2 && p.transform.localPosition.x > 0);
			Host.Run($"tap {knight.transform.localPosition.x} {knight.transform.localPosition.z}");
			Vector3 to = knight.pieceMoveSquares.First(v => v.x != game._ballTrans.localPosition.x || v.z != game._ballTrans.localPosition.z);
			Host.Run($"tap {to.x} {to.z}", "wait 1");
		}
		Host.Run("wait 2.5");
	}

	// J11: the tie-break goes to 7 with a lead of 2: 7-5 wins, 7-6 plays on; the winner's text
	// shows, a white win counts in the manager, and input stops.
	[Fact]
	public void TieBreakGoesToSevenWithALeadOfTwo() {
		foreach(string points in new[] { "WBWBWBWBWBWW", "WBWBWBWBWBWBBB" }) {
			newInput game = Match(false);
			int w = 0, b = 0;
			for(int n = 0; n < points.Length; n++) {
				Assert.Equal((n + 1) / 2 % 2 == 0, game.whiteServeInd.activeSelf);
				Assert.NotEqual(game.whiteServeInd.activeSelf, game.blackServeInd.activeSelf);
				Assert.False(game.finishText.gameObject.activeSelf);
				Point(game, points[n] == 'W');
				w += points[n] == 'W' ? 1 : 0;
				b += points[n] == 'B' ? 1 : 0;
				Assert.Equal(w + " - " + b, game.scoreText.text);
			}
			Assert.Equal(w > b ? "WHITE WINS!" : "BLACK WINS!", game.finishText.text);
			Assert.True(game.finishText.gameObject.activeSelf);
			Assert.Equal(w > b ? 1 : 0, managerScript._managerInst.whiteWins);
			Assert.Equal("1", (w > b ? game.whiteGamesText : game.blackGamesText).text);
			Host.Run("tap -7 -5", "tap -7 5");
			Assert.Equal("(1, 3, -20)", game.selectLight.position.ToString());
		}
	}

	// J12: the picked skill hides the picker; black answers on its own, at skill 1 with a shot that
	// white's pieces as last tapped cannot return, at skill 0 with its first shot into white's half.
	[Fact]
	public void ComputerAnswersWithTheShotWhiteCannotReturn() {
		foreach(int skill in new[] { 1, 0 }) {
			newInput game = Match(true);
			Assert.Contains("[sound] click", Host.Run("click Click_Diff " + skill));
			Assert.False(game.aiSkillOb.activeSelf);
			// White's pawn from (-1,-5) stands on (-1,-1) after its hit, and no white piece covers
			// that square.
			Host.Run("drag -9 0 -1 -1", "tap -1 -5", "swipe -1 -5", "wait 3");
			Assert.Equal(skill == 1 ? "(-1, -0.5, -1)" : "(3, -0.5, -1)", game._ballTrans.localPosition.ToString());
		}
	}

	// J12: with no shot into white's half, skill 1 picks a random move, here hitting the ball out,
	// where skill 2 on the same draw drops the ball's square; then black serves on its own.
	[Fact]
	public void ComputerWithNoShotInWhitesHalfMovesAtRandom() {
		foreach(int skill in new[] { 1, 2 }) {
			newInput game = Match(true);
			Transform rook = Piece(-7, 7).transform;
			Host.Run("click Click_Diff " + skill, "drag -9 0 -7 -3", "tap -7 -5", "swipe -7 -5", "wait 3");
			// Black's pawn knocked white's over; white's rook sends the ball twice its offset, to
			// (-7,5), which only black's rook reaches, and only to hit it into its own half.
			Random.InitState(1);
			Host.Run("tap -7 -7", "tap -6.6 -2.6", "wait 1.5");
			Assert.Equal("(-7, -0.5, 5)", game._ballTrans.localPosition.ToString());
			Host.Run("wait 1.5");
			Assert.Equal(skill == 1 ? "(-7, 1.15, 5)" : "(-7, 1.15, 3)", rook.localPosition.ToString());
			Assert.Equal("1 - 0", game.scoreText.text);
			Assert.Contains("[sound] soundHits2", Host.Run("wait 4"));
			Assert.Equal(-0.5f, game._ballTrans.localPosition.y);
			Assert.True(game._ballTrans.localPosition.z < 0);
		}
	}

	// J13: two fingers tilt the camera rig on x, at most 5 degrees a move, within 55..70.
	[Fact]
	public void TwoFingersTiltTheCameraWithinLimits() {
		newInput game = Match(false);
		Host.Run("tilt 90");
		Assert.Equal("(59.5, 0, 0)", game._camRotTrans.rotation.eulerAngles.ToString());
		Host.Run("tilt 9000", "tilt 9000");
		Assert.Equal("(55, 0, 0)", game._camRotTrans.rotation.eulerAngles.ToString());
		Host.Run("tilt -9000");
		Assert.Equal("(60, 0, 0)", game._camRotTrans.rotation.eulerAngles.ToString());
		Host.Run("tilt -9000", "tilt -9000", "tilt -9000");
		Assert.Equal("(70, 0, 0)", game._camRotTrans.rotation.eulerAngles.ToString());
	}
}
