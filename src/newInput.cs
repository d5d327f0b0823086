/*
 * Runs a turn-based tennis game on a chess-like board: the server drags the ball onto a square,
 * and each side then picks a piece and hits the ball by tapping or swiping. Update reads touches
 * and passes each finished single touch to TapUp, which drops the ball, selects a piece, or starts
 * MovePiece. MovePiece animates the move and the hit, then decides whether the rally goes on or a
 * point is scored. ScoreChange and ScoreBoard then update the tiebreak score and reset the ball
 * for the next serve. In single player, black is played by AIBallPlace and AIHit, which use the
 * same landing formulas and start MovePiece themselves. Shared flags such as isOkToHit, isMoving,
 * isBallReset, isServe and isWhiteMove decide which input is accepted, and the moveSquares markers
 * also serve as scratch positions for reach tests.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

	public class newInput : MonoBehaviour {
	
		public Transform _camRotTrans;
		float startRotY;
		float newRotY;
		float camRotY;
		Quaternion newRot;
		bool isRot;
		Vector3 startTap;
		Vector2 startTouch;
		/// <summary>
		/// The piece the current side has selected. CanPieceHit and the hit formulas read it, and
		/// MovePiece animates it and clears it at the end, so it must be set before either runs.
		/// </summary>
		GameObject pieceSelect;
		int posX;
		int posY;
		public Transform _ballTrans;
		bool isWhiteMove;
		public GameObject[] whiteList;
		public GameObject[] blackList;
		bool isSquareEmpty;
		GameObject[] moveSquares;
		public Material canMove;
		public Material cantMove;
		/// <summary>
		/// Set by CanPieceHit when one of the selected piece's move squares is the ball square.
		/// MovePiece clears it before testing whether the other side can reach the ball.
		/// </summary>
		public bool canHit;
		bool isMoving;
		/// <summary>
		/// Landing square of the current hit. The ball flies to it, and its position decides
		/// between a capture, an out ball or a continued rally.
		/// </summary>
		Vector3 hitPos;
		/// <summary>
		/// Point well past hitPos where the ball is sent after a point: six times the
		/// ball-to-landing step beyond the landing square, 10 units up.
		/// </summary>
		Vector3 hitWin;
		/// <summary>
		/// Square the hitting piece stands on before it moves. Every landing formula measures from
		/// it, so it is set when a piece is chosen and before MovePiece starts.
		/// </summary>
		Vector3 hitSquare;
		Vector3 hitMid;
		bool isWhiteServe;
		/// <summary>
		/// True from the end of a point until the serve hit. Only then can the ball be dragged, and
		/// while it is true the rally part of a short tap is skipped.
		/// </summary>
		bool isBallReset;
		bool isScore;
		bool isWinner;
		bool isLoser;
		bool isWhiteAd;
		bool isBlackAd;
		bool isGameOver;
		public Text scoreText;
		public Text whiteScoreText;
		public Text whiteGamesText;
		public Text blackScoreText;
		public Text blackGamesText;
		int whiteScore;
		int blackScore;
		int whiteGames;
		int blackGames;
		Touch dblTouch;
		GameObject[] blackSquares;
		bool isMoveSquare;
		public Material hitMat;
		public Material cantHitMat;
		float sensY;
		/// <summary>
		/// Gates all touch handling in Update. It is cleared while a move plays and, in single
		/// player, stays cleared during black's turn.
		/// </summary>
		bool isOkToHit;
		public GameObject whiteServeInd;
		public GameObject blackServeInd;
		bool isTieBreak;
		/// <summary>
		/// Points since the last change of server. Starting at 1 makes the first point switch the
		/// server; after that the server changes every two points.
		/// </summary>
		int tieBreakCount;
		public GameObject serveText;
		public GameObject serveText2;
		public GameObject[] whiteServeSprites;
		public GameObject[] blackServeSprites;
		List<int> bonusWhite = new List<int>();
		public string[] bonusText;
		bool bonusLobBlack;
		bool bonusBodyBlack;
		float bonusSmashBlack;
		float bonusDropBHBlack;
		float bonusDropFHBlack;
		public GameObject[] butWhite;
		bool bonusLobWhite;
		bool bonusBodyWhite;
		float bonusSmash;
		float bonusDropBH;
		float bonusDropFH;
		public GameObject[] butBlack;
		List<int> bonusBlack = new List<int>();
	
		bool isSpinning;
		public Transform _racquetTrans;
		public Transform _racquetTransBlack;
		public Transform selectLight;
		bool isBallMove;
		Vector3 curScreenPoint;
		Vector3 curPosition;
		Vector3 ballStartPos;
		bool isSinglePlayer;
		bool canReturn;
		public AudioClip[] soundHits;
		bool isServe;
		public Text finishText;
		public Text menuText;
		List<GameObject> aiOptions = new List<GameObject>();
		List<GameObject> aiMoveOptions = new List<GameObject>();
		List<Vector2> aiServeOptions = new List<Vector2>();
		List<Vector2> aiGoodServeOptions = new List<Vector2>();
		List<Vector2> aiBadServeOptions = new List<Vector2>();
		public Transform _hitSquareTrans;
		public Text[] gameText;
		public Text gameTit;
		public Text pauseMenuText;
		/// <summary>
		/// Set by Click_Diff. AIHit treats 0, 1 and 2 differently: 0 skips the return check, and 2
		/// redraws poor random moves.
		/// </summary>
		int aiSkillLevel;
		public GameObject aiSkillOb;
		public Text[] skillTexts;
		public Text aceText;
		// Use this for initialization
		void Start () {
			// Without the manager instance the game runs as single player, and no sound plays,
			// since MakeSound also needs the manager.
			if(managerScript._managerInst != null){
				managerScript._managerInst.gmHideBanner(true);
				isSinglePlayer = managerScript._managerInst.isSingleplayer;
			}else{
				isSinglePlayer = true;
			}
			if(isSinglePlayer){
				aiSkillOb.SetActive(true);
			}
			// Text sizes scale with screen height using integer division. On a 1080-pixel screen
			// the title gets 72, the game texts 51 and the score 216.
			gameTit.fontSize = (int)(Screen.height/15);
			foreach(Text txt in gameText){
				txt.fontSize = (int)(Screen.height/21);
			}
			skillTexts[0].fontSize = (int)(Screen.height/10);
			skillTexts[1].fontSize = (int)(Screen.height/16);
			skillTexts[2].fontSize = (int)(Screen.height/16);
			skillTexts[3].fontSize = (int)(Screen.height/16);
			pauseMenuText.fontSize = (int)(Screen.height/20);
			// Vertical drag distance, in pixels, that turns into one degree of camera pitch in
			// Update: 180 pixels on a 1080-pixel screen.
			sensY = Screen.height/6;
			scoreText.fontSize = Screen.height/5;
			finishText.fontSize = Screen.height/10;
			menuText.fontSize = Screen.height/14;
			aceText.fontSize = Screen.height/2;
			isServe = true;
			isWhiteServe = true;
			isWhiteMove = true;
			isBallReset = true;
			isOkToHit = true;
			blackServeInd.SetActive(false);
			bonusWhite.Clear();
			bonusBlack.Clear();
			// Integer Random.Range excludes its upper bound, so each of the three bonus slots
			// draws one of a pair of labels: 0 or 1, 2 or 3, 4 or 5.
			bonusWhite.Add((int)Random.Range(0,2));
			bonusWhite.Add((int)Random.Range(2,4));
			bonusWhite.Add((int)Random.Range(4,6));
			bonusBlack.Add((int)Random.Range(0,2));
			bonusBlack.Add((int)Random.Range(2,4));
			bonusBlack.Add((int)Random.Range(4,6));
			int cnt = 0;
			// Each button takes the label at the same index in the three-entry bonus list, so the
			// button arrays hold at most three entries.
			foreach(GameObject butt in butWhite){
				butt.GetComponentInChildren<Text>().text = bonusText[bonusWhite[cnt]];
				cnt++;
			}
			cnt = 0;
			foreach(GameObject butt in butBlack){
				butt.GetComponentInChildren<Text>().text = bonusText[bonusBlack[cnt]];
				cnt++;
			}
			// FindGameObjectsWithTag returns only active objects, so these arrays are gathered
			// before the markers below are hidden. The same behaviour lets PieceDeath rebuild a
			// piece list by retagging a captured piece.
			whiteList = GameObject.FindGameObjectsWithTag("piece_white");
			blackList = GameObject.FindGameObjectsWithTag("piece_black");
			blackSquares = GameObject.FindGameObjectsWithTag("blacksquares");
			whiteServeSprites = GameObject.FindGameObjectsWithTag("serveok");
			blackServeSprites = GameObject.FindGameObjectsWithTag("serveokBlack");
			moveSquares = GameObject.FindGameObjectsWithTag("squares_white");
			foreach(GameObject sq in moveSquares){
				sq.SetActive(false);
			}
			// Scoring always runs in tiebreak mode; ScoreChange does nothing to the score
			// otherwise.
			tieBreakCount = 1;
			isTieBreak = true;
			foreach(GameObject ser in blackServeSprites){
				ser.SetActive(false);
			}
			foreach(GameObject ser in whiteServeSprites){
				ser.SetActive(false);
			}
		}
		
		// Update is called once per frame
		void Update () {
			// All touch input waits while a move is animating and, in single player, during the
			// computer's turn.
			if(isOkToHit){
				// With two or more fingers only the first touch is read, and it tilts the camera
				// instead of playing.
				if(Input.touchCount >= 2){
					dblTouch = Input.GetTouch(0);
					if(dblTouch.phase == TouchPhase.Began){
						startRotY = dblTouch.position.y;
						isRot = true;
					}
					if(dblTouch.phase == TouchPhase.Moved){
						if(isRot){
							// Pitch changes by the vertical distance from the start point divided
							// by sensY. It is clamped to 55 to 70 degrees and turns at most 5
							// degrees per frame.
							newRotY = (Input.mousePosition.y-startRotY)/sensY;
							camRotY = _camRotTrans.rotation.eulerAngles.y;
							if(camRotY > 51)camRotY = camRotY-360;
							newRot = Quaternion.Euler(new Vector3(Mathf.Clamp(_camRotTrans.rotation.eulerAngles.x-newRotY,55f,70f),0,0));
							_camRotTrans.rotation = Quaternion.RotateTowards(_camRotTrans.rotation,newRot,5);
						}
					}
					if(dblTouch.phase == TouchPhase.Ended){
						isRot = false;
						return;
					}
				}else if(Input.touchCount < 2 && Input.touchCount > 0){
					dblTouch = Input.GetTouch(0);
					if(dblTouch.phase == TouchPhase.Began){
						startTap = dblTouch.position;
						RaycastHit hit;
						// A ball drag starts only from a tap on the Player-tagged object while the
						// ball waits for a serve. The ball's collider is turned off so the drop
						// raycast in TapUp hits the board rather than the ball.
						if(isBallReset && Physics.Raycast(Camera.main.ScreenPointToRay(startTap),out hit) && hit.transform.tag == "Player"){
							if(serveText.activeSelf){
								serveText.SetActive(false);
								serveText2.SetActive(false);
							}
							ballStartPos = _ballTrans.position;
							isBallMove = true;
							_ballTrans.GetComponent<SphereCollider>().enabled = false;
							if(isWhiteServe){
								ServeSquaresWhite();
							}else{
								ServeSquaresBlack();
							}
						}
					}
					if(isBallMove && dblTouch.phase == TouchPhase.Moved){
						// The ball follows the finger at a fixed depth of 120 units in front of
						// the camera.
						curScreenPoint = new Vector3(dblTouch.position.x, dblTouch.position.y,120f);
						curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
						_ballTrans.position = curPosition;
					}
					// Every single-finger release goes to TapUp, which decides between a drop, a
					// swipe and a tap.
					if(dblTouch.phase == TouchPhase.Ended){
						TapUp(dblTouch.position);
					}
				}
			}
		}
	
		/// <summary>
		/// Handles the end of a single touch in one of three ways: it finishes a ball drag; or, for
		/// a swipe of at least a tenth of the screen height, hits the ball with the selected piece;
		/// or, for a short tap, selects or moves a piece.
		/// </summary>
		void TapUp(Vector3 tapPos){
			if(isBallMove){
				RaycastHit hit;
				if(Physics.Raycast(Camera.main.ScreenPointToRay(tapPos),out hit)){
					if(hit.transform.tag == "board"){
						// Board squares sit on odd coordinates from -7 to 7. An even rounding is
						// pushed to the odd neighbour on the side of the hit point: x 2.3 rounds
						// to 2 and becomes 3, while x 1.6 rounds to 2 and becomes 1.
						posX = Mathf.RoundToInt(hit.point.x);
						if(posX%2 == 0){
							if(hit.point.x > posX){
								posX += 1;
							}else{
								posX -= 1;
							}
						}
						posY = Mathf.RoundToInt(hit.point.z);
						if(posY%2 == 0){
							if(hit.point.z > posY){
								posY += 1;
							}else{
								posY -= 1;
							}
						}
						if(isWhiteMove){
							// White's half is z -7 to -1. The ball may only be dropped on a square
							// there that no white piece occupies; otherwise it returns to where
							// the drag began.
							if(posX <= 7 && posX >= -7 && posY <= -1 && posY >= -7){
								isSquareEmpty = true;
								foreach(GameObject piece in whiteList){
									if(piece.transform.localPosition.x == posX && piece.transform.localPosition.z == posY){
										isSquareEmpty = false;
										break;
									}
								}
								if(isSquareEmpty){
									// y -0.5 is the ball's resting height on the board, used for
									// every placement and landing.
									_ballTrans.localPosition = new Vector3(posX,-0.5f,posY);
									foreach(GameObject ser in whiteServeSprites){
										ser.SetActive(false);
									}
									// Running CanPieceHit again refreshes the markers and landing
									// preview of a piece that was selected before the ball moved.
									if(pieceSelect != null){
										CanPieceHit();
									}
								}else{
									_ballTrans.localPosition = ballStartPos;
								}
							}else{
								_ballTrans.localPosition = ballStartPos;
							}
						}else{
							if(posX <= 7 && posX >= -7 && posY >= 1 && posY <= 7){
								isSquareEmpty = true;
								foreach(GameObject piece in blackList){
									if(piece.transform.localPosition.x == posX && piece.transform.localPosition.z == posY){
										isSquareEmpty = false;
										break;
									}
								}
								if(isSquareEmpty){
									_ballTrans.localPosition = new Vector3(posX,-0.5f,posY);
									foreach(GameObject ser in blackServeSprites){
										ser.SetActive(false);
									}
									if(pieceSelect != null){
										CanPieceHit();
									}
									// In single player the computer hits as soon as a ball is
									// dropped in black's half.
									if(isSinglePlayer){
										AIHit();
									}
								}else{
									_ballTrans.localPosition = ballStartPos;
								}
							}else{
								_ballTrans.localPosition = ballStartPos;
							}
						}
					}else{
						_ballTrans.localPosition = ballStartPos;
					}
				}else{
					_ballTrans.localPosition = ballStartPos;
				}
			}else if(Vector3.Magnitude(tapPos-startTap) >= Screen.height/10){
				if(pieceSelect != null && canHit && !isMoving){
					StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
				}
			}else if(Vector3.Magnitude(tapPos-startTap) < Screen.height/10){
				RaycastHit hit;
				if(Physics.Raycast(Camera.main.ScreenPointToRay(tapPos),out hit)){
					if(hit.transform.tag == "board"){
						posX = Mathf.RoundToInt(hit.point.x);
						if(posX%2 == 0){
							if(hit.point.x > posX){
								posX += 1;
							}else{
								posX -= 1;
							}
						}
						posY = Mathf.RoundToInt(hit.point.z);
						if(posY%2 == 0){
							if(hit.point.z > posY){
								posY += 1;
							}else{
								posY -= 1;
							}
						}
						// isLoser is cleared here so that only a move made by this tap can mark
						// the point as lost.
						isLoser = false;
						if(isWhiteMove){
							if(posX <= 7 && posX >= -7 && posY <= -1 && posY >= -7){
								isSquareEmpty = true;
								foreach(GameObject piece in whiteList){
									if(piece.transform.localPosition.x == posX && piece.transform.localPosition.z == posY){
										isSquareEmpty = false;
										// Selecting a piece records its square as hitSquare, moves
										// the highlight above it, parks the landing marker at z
										// -20, attaches the racquet and lays out its move squares.
										pieceSelect = piece;
										hitSquare = pieceSelect.transform.localPosition;
										selectLight.position = new Vector3(hitSquare.x,3f,hitSquare.z);
										_hitSquareTrans.localPosition = new Vector3(1f,1.05f,-20f);
										_racquetTrans.parent = piece.transform;
										_racquetTrans.localPosition = new Vector3(0,0.6f,0);
										_racquetTrans.localRotation = Quaternion.Euler(0,0,0);
										pieceSelect.GetComponent<positionScript>().PieceTapWhite();
										foreach(GameObject sq in moveSquares){
											sq.SetActive(false);
										}
										if(pieceSelect != null){
											CanPieceHit();
										}
										break;
									}
								}
								// When the tap falls on the ball square and the piece can reach it,
								// the loop hits the ball. When it falls on another reachable square,
								// the piece moves there with isLoser set, which gives the point to
								// the other side.
								if(!isBallMove && pieceSelect != null && !isBallReset){
									for(int i = 0; i < pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count; i++){
										if(posX == _ballTrans.localPosition.x && posY == _ballTrans.localPosition.z && canHit && !isMoving){
											StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
											break;
										}else if(posX == pieceSelect.GetComponent<positionScript>().pieceMoveSquares[i].x && posY == pieceSelect.GetComponent<positionScript>().pieceMoveSquares[i].z){
											isLoser = true;
											StartCoroutine(MovePiece(new Vector3(posX,1.15f,posY),pieceSelect.GetComponent<positionScript>().pieceType,false));
										}
									}
								}
							}
						}else{
							if(posX <= 7 && posX >= -7 && posY >= 1 && posY <= 7){
								isSquareEmpty = true;
								foreach(GameObject piece in blackList){
									if(piece.transform.localPosition.x == posX && piece.transform.localPosition.z == posY){
										isSquareEmpty = false;
										pieceSelect = piece;
										hitSquare = pieceSelect.transform.localPosition;
										selectLight.position = new Vector3(hitSquare.x,3f,hitSquare.z);
										_hitSquareTrans.localPosition = new Vector3(1f,1.05f,-20f);
										_racquetTransBlack.parent = piece.transform;
										_racquetTransBlack.localPosition = new Vector3(0,0.6f,0);
										_racquetTransBlack.localRotation = Quaternion.Euler(0,0,0);
										pieceSelect.GetComponent<positionScript>().PieceTapBlack();
										foreach(GameObject sq in moveSquares){
											sq.SetActive(false);
										}
										if(pieceSelect != null){
											CanPieceHit();
										}
										break;
									}
								}
								// White's branch also tests isBallMove, but it is always false
								// here because drags are handled in the first branch.
								if(pieceSelect != null && !isBallReset){
									for(int i = 0; i < pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count; i++){
										if(posX == _ballTrans.localPosition.x && posY == _ballTrans.localPosition.z && canHit && !isMoving){
											StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
											break;
										}else if(posX == pieceSelect.GetComponent<positionScript>().pieceMoveSquares[i].x && posY == pieceSelect.GetComponent<positionScript>().pieceMoveSquares[i].z){
											isLoser = true;
											StartCoroutine(MovePiece(new Vector3(posX,1.15f,posY),pieceSelect.GetComponent<positionScript>().pieceType,false));
										}
									}
								}
							}
						}
					}
				}else{
					// A tap that hits nothing clears the selection and parks the highlight, the
					// landing marker and both racquets off the board at z -20.
					pieceSelect = null;
					foreach(GameObject sq in moveSquares){
						sq.SetActive(false);
					}
					selectLight.position = new Vector3(1f,3f,-20f);
					_hitSquareTrans.localPosition = new Vector3(1f,1.05f,-20f);
					_racquetTrans.parent = null;
					_racquetTransBlack.parent = null;
					_racquetTrans.position = new Vector3(1f,0f,-20f);
					_racquetTransBlack.position = new Vector3(1f,0f,-20f);
				}
			}
			// The ball collider is turned back on after every release, including drags that were
			// rejected.
			_ballTrans.GetComponent<SphereCollider>().enabled = true;
			isBallMove = false;
		}
	
		/// <summary>
		/// Swings the racquet out and back, with dir flipped so the swing faces the ball. For
		/// white, dir starts at 1; a piece at x 1 hitting a ball at x 3 swings with -1 first. When
		/// piece and ball share the same x, the sign depends on which half of the board width the
		/// piece is on.
		/// </summary>
		IEnumerator RacquetSpin(Transform racquet,int dir){
			// isSpinning stops MovePiece from starting a second swing while this one runs.
			isSpinning = true;
			if(pieceSelect.transform.localPosition.x == _ballTrans.localPosition.x){
				if(pieceSelect.transform.localPosition.x < 0){
					dir *= -1;
				}
			}else if(pieceSelect.transform.localPosition.x < _ballTrans.localPosition.x){
				dir *= -1;
			}
			yield return StartCoroutine(Go.to(racquet,0.2f,new GoTweenConfig().localRotation(new Vector3(0,60*dir,0))
				.setEaseType(GoEaseType.CubicIn)).waitForCompletion());
			// The sound plays 0.5 s into the 0.75 s piece move: after the 0.2 s backswing and this
			// 0.3 s wait.
			yield return new WaitForSeconds(0.3f);
			if(isServe){
				MakeServeSound();
			}else{
				MakeHitSound();
			}
			dir *= -1;
			yield return StartCoroutine(Go.to(racquet,0.5f,new GoTweenConfig().localRotation(new Vector3(0,60*dir,0))
				.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
			isSpinning = false;
		}
	
		/// <summary>
		/// Moves pieceSelect to movePos. When isHit is set, it also flies the ball to its landing
		/// square and settles the rally: a capture, whether the other side can reach the ball, an
		/// out ball, or a move made without hitting.
		/// </summary>
		IEnumerator MovePiece(Vector3 movePos,int pieceType,bool isHit){
			selectLight.position = new Vector3(1f,3f,-20f);
			_hitSquareTrans.localPosition = new Vector3(1f,1.05f,-20f);
			// The swing runs alongside the piece move rather than being awaited.
			if(!isSpinning && isHit){
				if(isWhiteMove){
					StartCoroutine(RacquetSpin(_racquetTrans,1));
				}else{
					StartCoroutine(RacquetSpin(_racquetTransBlack,(-1)));
				}
			}
			if(isBallReset){
				if(isWhiteServe){
					foreach(GameObject ser in whiteServeSprites){
						if(ser.activeSelf){
							ser.SetActive(false);
						}
					}
				}else{
					foreach(GameObject ser in blackServeSprites){
						if(ser.activeSelf){
							ser.SetActive(false);
						}
					}
				}
			}
			// These flags lock input and serve handling for the whole animation; setting
			// isBallReset to false ends the serve phase.
			isMoving = true;
			isOkToHit = false;
			canHit = false;
			isBallReset = false;
			foreach(GameObject sq in moveSquares){
				sq.SetActive(false);
			}
			yield return StartCoroutine(Go.to(pieceSelect.transform,0.75f,new GoTweenConfig().localPosition(new Vector3(movePos.x,1.15f,movePos.z))
				.setEaseType(GoEaseType.CubicIn)).waitForCompletion());
			if(isHit){
				// Landing rules by pieceType, measured from hitSquare through the ball. Type 2
				// carries one step further, type 0 doubles the sideways step and always goes 4
				// forward, and the others double both steps. With the piece at (1,-5) and the ball
				// at (3,-3), type 2 lands on (5,-1), while type 0 for white and the other types
				// land on (7,1).
				if(pieceType == 2){
					hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x),-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z));
				}else if(pieceType == 0){
					if(isWhiteMove){
						hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+4);
					}else{
						hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z-4);
					}
				}else{
					hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z)*2);
				}
				// The ball's arc peaks 6 units up over z 0, halfway across in x.
				hitMid = new Vector3(_ballTrans.localPosition.x+(hitPos.x-_ballTrans.localPosition.x)/2,6f,0);
				hitWin = new Vector3(hitPos.x+(hitPos.x-_ballTrans.localPosition.x)*6,10f,hitPos.z+(hitPos.z-_ballTrans.localPosition.z)*6);
				List<Vector3> path = new List<Vector3>();
				path.Add(_ballTrans.localPosition);
				path.Add(hitMid);
				path.Add(hitPos);
				var spline = new GoSpline(path);
				yield return StartCoroutine(Go.to(_ballTrans,0.6f,new GoTweenConfig().positionPath(spline).setEaseType(GoEaseType.SineOut))
					.waitForCompletion());
			}
			// isWinner starts true and is cleared if any opposing piece can reach the ball or if
			// the ball lands out.
			isWinner = true;
			if(isWhiteMove){
				// A ball landing on an opposing piece captures it. PieceDeath rebuilds blackList
				// before its first yield, so the captured piece is left out of the reach test
				// below.
				foreach(GameObject piece in blackList){
					if((piece.transform.localPosition.x == hitPos.x && piece.transform.localPosition.z == hitPos.z) && isHit){
						StartCoroutine(PieceDeath(true,piece));
						break;
					}
				}
				// Each black piece is asked in turn to recompute its reach. canHit was cleared
				// above, so once it reads true after a call the ball can be returned and the
				// search stops.
				foreach(GameObject piece in blackList){
					if(isWinner){
						piece.GetComponent<positionScript>().PieceTapBlack();
						if(canHit){
							isWinner = false;
							break;
						}
					}
				}
				// A landing outside black's half (z 1 to 7, x -7 to 7) is out and costs the hitter
				// the point.
				if(hitPos.x > 7 || hitPos.x < -7 || hitPos.z > 7 || hitPos.z < 1){
					isWinner = false;
					isScore = true;
				}
			}else{
				foreach(GameObject piece in whiteList){
					if((piece.transform.localPosition.x == hitPos.x && piece.transform.localPosition.z == hitPos.z) && isHit){
						StartCoroutine(PieceDeath(false,piece));
						break;
					}
				}
				foreach(GameObject piece in whiteList){
					if(isWinner){
						piece.GetComponent<positionScript>().PieceTapWhite();
						if(canHit){
							isWinner = false;
							break;
						}
					}
				}
				if(hitPos.x > 7 || hitPos.x < -7 || hitPos.z < -7 || hitPos.z > -1){
					isWinner = false;
					isScore = true;
				}
			}
			// Outcomes are checked in order: a move without hitting loses, an unreachable ball
			// wins, and an out ball loses; otherwise the turn passes. After a point the ball flies
			// to hitWin, and the side to move becomes the server, whom ScoreChange may already
			// have switched.
			if(isLoser){
				if(isWhiteMove){
					ScoreChange(false);
				}else{
					ScoreChange(true);
				}
				yield return StartCoroutine(Go.to(_ballTrans,1.5f,new GoTweenConfig().localPosition(hitWin)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
				if(isWhiteServe){
					isWhiteMove = true;
				}else{
					isWhiteMove = false;
				}
			}else if(isWinner){
				if(isWhiteMove){
					ScoreChange(true);
				}else{
					ScoreChange(false);
				}
				yield return StartCoroutine(Go.to(_ballTrans,1.5f,new GoTweenConfig().localPosition(hitWin)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
				if(isWhiteServe){
					isWhiteMove = true;
				}else{
					isWhiteMove = false;
				}
			}else if(isScore){
				if(isWhiteMove){
					ScoreChange(false);
				}else{
					ScoreChange(true);
				}
				yield return StartCoroutine(Go.to(_ballTrans,1.5f,new GoTweenConfig().localPosition(hitWin)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
				if(isWhiteServe){
					isWhiteMove = true;
				}else{
					isWhiteMove = false;
				}
			}else{
				if(isWhiteMove){
					isWhiteMove = false;
					// In single player, black's reply starts here through AIHit.
					if(isSinglePlayer){
						AIHit();
					}
				}else{
					isWhiteMove = true;
				}
			}
			isScore = false;
			pieceSelect = null;
			isMoving = false;
			// In single player, touches reopen only for white; black's turn stays locked for the
			// computer.
			if(!isSinglePlayer){
				isOkToHit = true;
			}else if(isWhiteMove){
				isOkToHit = true;
			}
			// isServe is cleared after the ball has flown off. ScoreBoard waits 2 s against the
			// 1.5 s flight, so it sets isServe again afterwards for the next serve.
			isServe = false;
		}
	
		/// <summary>
		/// Lays one marker on each move square of pieceSelect. The ball square gets cantHitMat,
		/// sets canHit and moves the landing marker to hitPos, using the same rules as MovePiece.
		/// It needs pieceSelect and hitSquare set, and at least as many markers as move squares.
		/// </summary>
		void CanPieceHit(){
			canHit = false;
			for(int i = 0; i < pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count; i++){
				moveSquares[i].transform.localPosition = pieceSelect.GetComponent<positionScript>().pieceMoveSquares[i];
				if(moveSquares[i].transform.localPosition.x == _ballTrans.localPosition.x && moveSquares[i].transform.localPosition.z == _ballTrans.localPosition.z){
					moveSquares[i].GetComponent<Renderer>().material = cantHitMat;
					canHit = true;
					if(pieceSelect.GetComponent<positionScript>().pieceType == 2){
						hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x),-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z));
					}else if(pieceSelect.GetComponent<positionScript>().pieceType == 0){
						if(isWhiteMove){
							hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+4);
						}else{
							hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z-4);
						}
					}else{
						hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z)*2);
					}
					_hitSquareTrans.localPosition = new Vector3(hitPos.x,1.051f,hitPos.z);
				}else{
					moveSquares[i].GetComponent<Renderer>().material = hitMat;
				}
				moveSquares[i].SetActive(true);
			}
		}
	
		IEnumerator PieceDeath(bool isBlack,GameObject whichPiece){
			// Retagging removes the piece from later tag searches before it is hidden, so the list
			// rebuilt below already leaves it out.
			whichPiece.tag = "dead";
			if(isBlack){
				blackList = GameObject.FindGameObjectsWithTag("piece_black");
				// Capturing every piece of one side ends the match, apart from the tiebreak score.
				if(blackList.Length == 0){
					if(managerScript._managerInst != null){
						managerScript._managerInst.whiteWins+=1;
					}
					finishText.text = "WHITE WINS!";
					whiteGames+=1;
					whiteGamesText.text = whiteGames.ToString();
					isGameOver = true;
				}
			}else{
				whiteList = GameObject.FindGameObjectsWithTag("piece_white");
				if(whiteList.Length == 0){
					finishText.text = "BLACK WINS!";
					blackGames+=1;
					blackGamesText.text = blackGames.ToString();
					isGameOver = true;
				}
			}
			if(isBlack){
				// The true argument makes the tilt relative, laying the piece over by 90 degrees;
				// it is hidden 0.5 s later.
				yield return StartCoroutine(Go.to(whichPiece.transform,0.2f,new GoTweenConfig().localRotation(new Vector3(90,0,0),true)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
			}else{
				yield return StartCoroutine(Go.to(whichPiece.transform,0.2f,new GoTweenConfig().localRotation(new Vector3(-90,0,0),true)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
			}
			yield return new WaitForSeconds(0.5f);
			whichPiece.SetActive(false);
		}
	
		/// <summary>
		/// isPlayer true gives the point to white. The score changes only in tiebreak mode, which
		/// Start always sets.
		/// </summary>
		void ScoreChange(bool isPlayer){
			if(isTieBreak){
				// tieBreakCount goes from 1 to 2 on the first point, which switches the server. It
				// then counts up again from 0, so the server changes every two points.
				tieBreakCount+=1;
				if(tieBreakCount >= 2){
					if(isWhiteServe){
						isWhiteServe = false;
						blackServeInd.SetActive(true);
						whiteServeInd.SetActive(false);
						isWhiteMove = false;
					}else{
						isWhiteServe = true;
						blackServeInd.SetActive(false);
						whiteServeInd.SetActive(true);
						isWhiteMove = true;
					}
					tieBreakCount = 0;
				}
				if(isPlayer){
					whiteScore+=1;
					// A side needs at least 7 points and a lead of 2: 7-5 and 8-6 win, 7-6 does
					// not.
					if(whiteScore >= 7 && whiteScore-blackScore > 1){
						if(managerScript._managerInst != null){
							managerScript._managerInst.whiteWins+=1;
						}
						finishText.text = "WHITE WINS!";
						whiteGames+=1;
						whiteGamesText.text = whiteGames.ToString();
						isGameOver = true;
					}
				}else{
					blackScore+=1;
					if(blackScore >= 7 && blackScore-whiteScore > 1){
						finishText.text = "BLACK WINS!";
						blackGames+=1;
						blackGamesText.text = blackGames.ToString();
						isGameOver = true;
					}
				}
				scoreText.text = whiteScore.ToString()+" - "+blackScore.ToString();
				if(isGameOver){
					menuText.transform.parent.gameObject.SetActive(true);
					finishText.gameObject.SetActive(true);
					// Disabling the component stops Update from reading touches. Coroutines
					// already running keep going, which is why ScoreBoard checks isGameOver.
					this.enabled = false;
				}
				whiteScoreText.text = whiteScore.ToString();
				blackScoreText.text = blackScore.ToString();
			}
			// ScoreBoard runs for every point, including the last one.
			StartCoroutine(ScoreBoard());
		}
	
		IEnumerator ScoreBoard(){
			// A point that the serve itself wins, unreturned, shows the ace banner.
			if(isServe && isWinner && !isLoser && !isGameOver){
				aceText.gameObject.SetActive(true);
			}else{
				aceText.gameObject.SetActive(false);
			}
			// The score panel stays up for 2 s, longer than the 1.5 s flight of the ball in
			// MovePiece, so the reset below comes after MovePiece's own cleanup.
			scoreText.transform.parent.gameObject.SetActive(true);
			yield return new WaitForSeconds(2);
			if(!isGameOver){
				scoreText.transform.parent.gameObject.SetActive(false);
				if(isWhiteServe){
					serveText.GetComponent<Image>().color = Color.white;
					serveText.SetActive(true);
				}else{
					// A grey serve prompt marks black's serve. It is shown only when a person
					// serves for black.
					serveText.GetComponent<Image>().color = new Color32(101,101,101,255);
					if(!isSinglePlayer){
						serveText.SetActive(true);
					}
				}
			}
			if(!isGameOver){
				isServe = true;
				isBallReset = true;
				// The ball waits at x -9, beside the board, until it is dragged in; setting
				// isBallReset reopens dragging.
				_ballTrans.localPosition = new Vector3(-9f, -.5f, 0f);
				if(isSinglePlayer){
					if(!isWhiteServe){
						// The computer places its own serve.
						StartCoroutine(AIBallPlace());
					}
				}
			}
		}
		/// <summary>
		/// Shows a serve marker on each white serve square that no white piece occupies, marking
		/// where the ball may be dropped.
		/// </summary>
		void ServeSquaresWhite(){
			bool squareTaken = false;
			foreach(GameObject ser in whiteServeSprites){
				squareTaken = false;
				foreach(GameObject piece in whiteList){
					if(piece.transform.localPosition.x == ser.transform.localPosition.x && piece.transform.localPosition.z == ser.transform.localPosition.z){
						squareTaken = true;
						break;
					}
				}
				if(!squareTaken && !ser.activeSelf){
					ser.SetActive(true);
				}
			}
		}
		/// <summary>
		/// Does the same for black's serve squares and pieces.
		/// </summary>
		void ServeSquaresBlack(){
			bool squareTaken = false;
			foreach(GameObject ser in blackServeSprites){
				squareTaken = false;
				foreach(GameObject piece in blackList){
					if(piece.transform.localPosition.x == ser.transform.localPosition.x && piece.transform.localPosition.z == ser.transform.localPosition.z){
						squareTaken = true;
						break;
					}
				}
				if(!squareTaken && !ser.activeSelf){
					ser.SetActive(true);
				}
			}
		}
		/// <summary>
		/// Chooses a serve square for black. For every empty black square, it takes each black
		/// piece that can reach the square and works out where a hit from there would land.
		/// </summary>
		IEnumerator AIBallPlace(){
			aiServeOptions.Clear();
			aiGoodServeOptions.Clear();
			aiBadServeOptions.Clear();
			positionScript holder;
			foreach(GameObject sq in blackSquares){
				isSquareEmpty = true;
				foreach(GameObject piece in blackList){
					if(piece.transform.localPosition.x == sq.transform.localPosition.x && piece.transform.localPosition.z == sq.transform.localPosition.z){
						isSquareEmpty = false;
						break;
					}
				}
				if(isSquareEmpty){
					aiServeOptions.Add(new Vector2(sq.transform.localPosition.x,sq.transform.localPosition.z));
				}
			}
			foreach(Vector2 vec in aiServeOptions){
				foreach(GameObject piece in blackList){
					holder = piece.GetComponent<positionScript>();
					// The moveSquares markers are moved to each reachable square only as scratch
					// positions for the comparison; they stay hidden.
					holder.PieceTapBlack();
					hitSquare = piece.transform.localPosition;
					for(int i = 0; i < holder.pieceMoveSquares.Count; i++){
						moveSquares[i].transform.localPosition = holder.pieceMoveSquares[i];
						if(moveSquares[i].transform.localPosition.x == vec.x && moveSquares[i].transform.localPosition.z == vec.y){
							if(holder.pieceType == 2){
								hitPos = new Vector3(vec.x+(vec.x-hitSquare.x),-0.5f,vec.y+(vec.y-hitSquare.z));
							}else if(holder.pieceType == 0){
								if(isWhiteMove){
									hitPos = new Vector3(vec.x+(vec.x-hitSquare.x)*2,-0.5f,vec.y+4);
								}else{
									hitPos = new Vector3(vec.x+(vec.x-hitSquare.x)*2,-0.5f,vec.y-4);
								}
							}else{
								hitPos = new Vector3(vec.x+(vec.x-hitSquare.x)*2,-0.5f,vec.y+(vec.y-hitSquare.z)*2);
							}
							// A landing inside white's half is tested against every white piece's
							// reach. If no white piece reaches it, the serve is placed there and
							// hit at once.
							if(hitPos.x <= 7 && hitPos.x >= -7 && hitPos.z <= -1 && hitPos.z >= -7){
								canReturn = false;
								foreach(GameObject pc in whiteList){
									pc.GetComponent<positionScript>().PieceTapWhite();
									for(int j = 0; j < pc.GetComponent<positionScript>().pieceMoveSquares.Count; j++){
										moveSquares[j].transform.localPosition = pc.GetComponent<positionScript>().pieceMoveSquares[j];
										if(moveSquares[j].transform.localPosition.x == hitPos.x && moveSquares[j].transform.localPosition.z == hitPos.z){
											canReturn = true;
										}
									}
								}
								if(!canReturn){
									yield return StartCoroutine(Go.to(_ballTrans,0.5f,new GoTweenConfig().localPosition(new Vector3(vec.x,-0.5f,vec.y))
										.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
									AIHit();
									yield break;
								}else{
									// A returnable landing is kept as a good option. break stops
									// checking this piece, but other pieces that reach the same
									// square add it again, which raises its chance in the random
									// pick.
									aiGoodServeOptions.Add(new Vector2(vec.x,vec.y));
									break;
								}
							}else{
								// A serve that would land out is kept only as a fallback.
								aiBadServeOptions.Add(new Vector2(vec.x,vec.y));
								break;
							}
						}
					}
				}
			}
			// With no unreturnable serve, a random returnable square is chosen; if there is none,
			// a random square whose hit lands out is chosen.
			if(aiGoodServeOptions.Count > 0){
				int optionPick = Random.Range(0,aiGoodServeOptions.Count);
				Vector3 pickTarget = new Vector3(aiGoodServeOptions[optionPick].x,-.5f,aiGoodServeOptions[optionPick].y);
				yield return StartCoroutine(Go.to(_ballTrans,0.5f,new GoTweenConfig().localPosition(pickTarget)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
				AIHit();
			}else{
				int optionPick = Random.Range(0,aiBadServeOptions.Count);
				Vector3 pickTarget = new Vector3(aiBadServeOptions[optionPick].x,-.5f,aiBadServeOptions[optionPick].y);
				yield return StartCoroutine(Go.to(_ballTrans,0.5f,new GoTweenConfig().localPosition(pickTarget)
					.setEaseType(GoEaseType.CubicOut)).waitForCompletion());
				AIHit();
			}
		}
		/// <summary>
		/// Plays black's reply to the ball's current square. The first piece whose hit lands in
		/// white's half beyond every white piece's reach plays at once. Otherwise a random
		/// returnable hit is made, and if every reachable hit lands out, a random piece makes a
		/// random move.
		/// </summary>
		void AIHit(){
			isLoser = false;
			aiOptions.Clear();
			aiMoveOptions.Clear();
			positionScript holder;
			int pickNum=0;
			// isPerfectHit is cleared as soon as any black hit lands in white's half, and it
			// selects between the two fallbacks below.
			bool isPerfectHit = true;
			foreach(GameObject bl in blackList){
				holder = bl.GetComponent<positionScript>();
				holder.PieceTapBlack();
				hitSquare = bl.transform.localPosition;
				pickNum=0;
				for(int i = 0; i < holder.pieceMoveSquares.Count; i++){
					moveSquares[i].transform.localPosition = holder.pieceMoveSquares[i];
					if(moveSquares[i].transform.localPosition.x == _ballTrans.localPosition.x && moveSquares[i].transform.localPosition.z == _ballTrans.localPosition.z){
						if(holder.pieceType == 2){
							hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x),-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z));
						}else if(holder.pieceType == 0){
							if(isWhiteMove){
								hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+4);
							}else{
								hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z-4);
							}
						}else{
							hitPos = new Vector3(_ballTrans.localPosition.x+(_ballTrans.localPosition.x-hitSquare.x)*2,-0.5f,_ballTrans.localPosition.z+(_ballTrans.localPosition.z-hitSquare.z)*2);
						}
						if(hitPos.x <= 7 && hitPos.x >= -7 && hitPos.z <= -1 && hitPos.z >= -7){
							isPerfectHit = false;
							// At skill 0 this scan is skipped, so the branch below follows
							// canReturn as an earlier scan left it.
							if(aiSkillLevel > 0){
								canReturn = false;
								foreach(GameObject pc in whiteList){
									pc.GetComponent<positionScript>().PieceTapWhite();
									for(int j = 0; j < pc.GetComponent<positionScript>().pieceMoveSquares.Count; j++){
										moveSquares[j].transform.localPosition = pc.GetComponent<positionScript>().pieceMoveSquares[j];
										if(moveSquares[j].transform.localPosition.x == hitPos.x && moveSquares[j].transform.localPosition.z == hitPos.z){
											canReturn = true;
										}
									}
								}
							}
							if(!canReturn){
								pieceSelect = bl;
								_racquetTransBlack.parent = pieceSelect.transform;
								_racquetTransBlack.localPosition = new Vector3(0,0.6f,0);
								_racquetTransBlack.localRotation = Quaternion.Euler(0,0,0);
								StartCoroutine(MovePiece(_ballTrans.localPosition,holder.pieceType,true));
								return;
							}else{
								aiOptions.Add(bl);
								break;
							}
						}else{
							// Pieces that reach the ball only with an out landing are kept for the
							// fallback move.
							aiMoveOptions.Add(bl);
							break;
						}
					}
				}
			}
			// aiOptions holds one entry for each piece with a returnable in-bounds hit.
			if(!isPerfectHit){
				pickNum = UnityEngine.Random.Range(0,aiOptions.Count);
				pieceSelect = aiOptions[pickNum];
				_racquetTransBlack.parent = pieceSelect.transform;
				_racquetTransBlack.localPosition = new Vector3(0,0.6f,0);
				_racquetTransBlack.localRotation = Quaternion.Euler(0,0,0);
				hitSquare = pieceSelect.transform.localPosition;
				StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
			}else{
				pickNum = UnityEngine.Random.Range(0,aiMoveOptions.Count);
				pieceSelect = aiMoveOptions[pickNum];
				_racquetTransBlack.parent = pieceSelect.transform;
				_racquetTransBlack.localPosition = new Vector3(0,0.6f,0);
				_racquetTransBlack.localRotation = Quaternion.Euler(0,0,0);
				// A random move square is drawn. At skill 0 or 1 it is used as drawn, so the piece
				// either hits out or moves without hitting, losing the point either way.
				pickNum = UnityEngine.Random.Range(0,pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count);
				if(aiSkillLevel <= 1){
					if(pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].x == _ballTrans.localPosition.x && pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].z == _ballTrans.localPosition.z){
						hitSquare = pieceSelect.transform.localPosition;
						StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
					}else{
						isLoser = true;
						StartCoroutine(MovePiece(pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum],pieceSelect.GetComponent<positionScript>().pieceType,false));
					}
				}else if(aiSkillLevel == 2){
					// Skill 2 redraws once if the draw is the ball square and once if it lies on z
					// 1, the row next to the net. Each time it removes that entry from the piece's
					// own list, but only while more than one entry remains.
					if(pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count > 1 && pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].x == _ballTrans.localPosition.x && pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].z == _ballTrans.localPosition.z){
						pieceSelect.GetComponent<positionScript>().pieceMoveSquares.RemoveAt(pickNum);
						pickNum = UnityEngine.Random.Range(0,pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count);
					}
					if(pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count > 1 && pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].z == 1){
						pieceSelect.GetComponent<positionScript>().pieceMoveSquares.RemoveAt(pickNum);
						pickNum = UnityEngine.Random.Range(0,pieceSelect.GetComponent<positionScript>().pieceMoveSquares.Count);
					}
					if(pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].x == _ballTrans.localPosition.x && pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum].z == _ballTrans.localPosition.z){
						hitSquare = pieceSelect.transform.localPosition;
						StartCoroutine(MovePiece(_ballTrans.localPosition,pieceSelect.GetComponent<positionScript>().pieceType,true));
					}else{
						isLoser = true;
						StartCoroutine(MovePiece(pieceSelect.GetComponent<positionScript>().pieceMoveSquares[pickNum],pieceSelect.GetComponent<positionScript>().pieceType,false));
					}
				}
			}
		}
		/// <summary>
		/// Picks one of the first two clips; index 2 is kept for the serve.
		/// </summary>
		public void MakeHitSound(){
			int picker = Random.Range(0,2);
			MakeSound(soundHits[picker],5f);
		}
		public void MakeServeSound(){
			MakeSound(soundHits[2],5f);
		}
		/// <summary>
		/// Plays only when the manager exists and has sound on. vol sets how far along world z from
		/// the camera the one-shot clip is placed; it is not a volume level.
		/// </summary>
		void MakeSound(AudioClip originalClip, float vol) {
			if(managerScript._managerInst != null){
				if(managerScript._managerInst.isSoundOn){
					Vector3 soundLoc = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,Camera.main.transform.position.z+vol);
					AudioSource.PlayClipAtPoint(originalClip, soundLoc);
				}
			}
		}
		/// <summary>
		/// Used by the difficulty buttons; it hides the choice panel that Start shows in single
		/// player.
		/// </summary>
		public void Click_Diff (int level){
			if(managerScript._managerInst != null){
				managerScript._managerInst.MakeClickSound();
			}
			aiSkillLevel = level;
			aiSkillOb.SetActive(false);
		}
	}
