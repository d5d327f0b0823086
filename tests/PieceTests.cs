using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PieceTests {
	// The squares a piece of this type may reach from at: each of its steps once, or along a ray
	// for rooks, bishops and queens, up to an own piece or the edge of its half.
	static List<(float, float)> Reach(int type, bool white, Vector3 at, positionScript[] own) {
		int f = white ? 1 : -1;
		(int, int)[] line = { (0, 2), (0, -2), (2, 0), (-2, 0) };
		(int, int)[] diag = { (2, 2), (-2, 2), (2, -2), (-2, -2) };
		(int, int)[][] steps = { new[] { (0, 2 * f), (0, 4 * f), (2, 2 * f), (-2, 2 * f) }, line,
			new[] { (2, 4), (-2, 4), (2, -4), (-2, -4), (4, 2), (-4, 2), (4, -2), (-4, -2) },
			diag, line.Concat(diag).ToArray(), line.Concat(diag).ToArray() };
		List<(float, float)> squares = new List<(float, float)>();
		foreach((int dx, int dz) in steps[type]) {
			for(int k = 1; k <= (type == 1 || type == 3 || type == 4 ? 7 : 1); k++) {
				float x = at.x + dx * k, z = at.z + dz * k;
				if(x * x > 49 || z * -f < 1 || z * -f > 7 || own.Any(p => p.transform.localPosition.x == x && p.transform.localPosition.z == z)) {
					break;
				}
				squares.Add((x, z));
			}
		}
		return squares;
	}

	// J14: each type lists its squares from the middle, the net's row and its own square, past an
	// opposing piece and the ball; canHit follows the ball on each tap; ResetPiece tweens back.
	[Fact]
	public void PiecesListTheSquaresTheyMayReach() {
		Host.NewGame(returning: true);
		Player.Load("start");
		Host.Run("wait 6", "click Click_Load false", "wait 4", "drag -9 0 5 -3");
		newInput game = Host.Find<newInput>();
		positionScript[] all = Player.behaviours.OfType<positionScript>().ToArray();
		int hits = 0;
		foreach(bool white in new[] { true, false }) {
			int s = white ? -1 : 1;
			positionScript[] own = all.Where(p => p.tag == (white ? "piece_white" : "piece_black")).ToArray();
			// An own pawn and an opposing piece on the middle row, the ball on (5,-3) or (5,1).
			own.First(p => p.transform.localPosition.x == -3 && p.pieceType == 0).transform.localPosition = new Vector3(-3, 1.15f, 3 * s);
			all.First(p => !own.Contains(p) && p.pieceType == 3).transform.localPosition = new Vector3(3, 1.15f, 3 * s);
			for(int type = 0; type < 6; type++) {
				positionScript piece = own.First(p => p.pieceType == type);
				Vector3 start = piece.transform.localPosition;
				foreach(Vector3 at in new[] { new Vector3(1, 1.15f, 3 * s), new Vector3(-7, 1.15f, s), start }) {
					piece.transform.localPosition = at;
					if(white) {
						piece.PieceTapWhite();
					} else {
						piece.PieceTapBlack();
					}
					List<(float, float)> reach = Reach(type, white, at, own);
					Assert.Equal(reach.OrderBy(q => q), piece.pieceMoveSquares.Select(v => (v.x, v.z)).OrderBy(q => q));
					Assert.Equal(reach.Contains((game._ballTrans.localPosition.x, game._ballTrans.localPosition.z)), game.canHit);
					hits += game.canHit ? 1 : 0;
				}
				piece.transform.localPosition = start;
			}
			// White's pawn sends the ball to (5,1) for black's turn.
			Host.Run("tap 5 -5", "swipe 5 -5", "wait 1.5");
		}
		Assert.Equal(5, hits);
		positionScript pawn = all.First(p => p.transform.localPosition.x == 5 && p.transform.localPosition.z == -3);
		pawn.ResetPiece();
		Host.Run("wait 0.25");
		Assert.InRange(pawn.transform.localPosition.z, -4.9f, -3.1f);
		Host.Run("wait 0.3");
		Assert.Equal("(5, 1.15, -5)", pawn.transform.localPosition.ToString());
	}
}
