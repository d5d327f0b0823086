/*
 * Runs a scripted tutorial whose step counter tutNumb is advanced only by NextTut, where each step
 * places the ball, target spot and instruction text and switches groups of tutorial objects on or
 * off. Update turns pointer input into either a drag of the ball, which starts only when the ball
 * is pressed while isBallReset is true, or a release handled by TapUp. TapUp snaps the hit point
 * to a board square and compares it with tutTargetPos, so a drop or short tap on the right square
 * advances the step, and a long swipe at a serve or return step starts MovePiece. The MovePiece
 * and JustMove coroutines clear isOkToHit while they animate, then restore it and call NextTut
 * themselves. Sound, banner and scene loading go through managerScript._managerInst, which may be
 * null, so every use of it is guarded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class tutScript : MonoBehaviour {

	/// <summary>
	/// Input gate for Update: cleared while MovePiece or JustMove animate and at the final step,
	/// set again when an animation ends.
	/// </summary>
	private  bool    isOkToHit;
	/// <summary>
	/// The ball can be picked up only while this is true; steps 1 and 4 set it (step 4 through
	/// ResetBall), and steps 2 and 5 clear it.
	/// </summary>
	private  bool    isBallReset;
	/// <summary>
	/// True during a ball drag; TapUp uses it to tell a drag release apart from a tap or swipe.
	/// </summary>
	private  bool    isBallMove;

	/// <summary>
	/// x holds the board x and y holds the board z of the square the current step expects.
	/// </summary>
	private  Vector2    tutTargetPos;

	/// <summary>
	/// Screen position of the last press; TapUp measures the swipe length from it.
	/// </summary>
	private  Vector3 startTap;
	private  Vector3 curScreenPoint;
	private  Vector3 curPosition;
	/// <summary>
	/// Where the ball was when the current drag began; ResetBall puts it back there.
	/// </summary>
	private  Vector3 ballStartPos;
	/// <summary>
	/// Last snapped square; steps 2 and 5 also place the ball on it.
	/// </summary>
	private  int     posX;
	private  int     posY;
	private  int  tutNumb;
	/// <summary>
	/// Stops a second RacquetSpin from starting while one is still running.
	/// </summary>
	private  bool    isSpinning;

	public   Text         tutText;
	public   Text         finishText;
	public   Text[]       butText;
	public   GameObject   pauseScreen;
	public   GameObject[] tutObs;
	public   Transform    _ballTrans;
	public   Transform    _spotTrans;
	public   GameObject   _handServe;
	public   GameObject[] tut1;
	public   GameObject[] tut2;
	public   GameObject[] tut3;
	public   GameObject[] tut4;
	public   GameObject[] tut5;
	public   GameObject[] tut6;
	public   GameObject   finishScreen;

	public   AudioClip[]  soundHits;

	public  Text[]       gameText;
	public  Text         gameTit;

	/// <summary>
	/// Middle control point of the ball's arc, rebuilt by each MovePiece call.
	/// </summary>
	private Vector3  hitMid;

	public GameObject  soundOn;

	void Start(){
		// Sizes scale with screen height; at 1080 pixels they come to 60 for the texts, 54 for the
		// buttons, 72 for the title and 51 for the game texts (1080/21 = 51.4, truncated).
		tutText.fontSize     = (int)(Screen.height/18.0f);
		finishText.fontSize  = (int)(Screen.height/18.0f);
		butText[0].fontSize  = (int)(Screen.height/20.0f);
		butText[1].fontSize  = (int)(Screen.height/20.0f);

		gameTit.fontSize  = (int)(Screen.height/15.0f);
		foreach(Text aTex in gameText){
			aTex.fontSize = (int)(Screen.height/21.0f);
		}

		// NextTut increments before it checks, so starting at 0 runs the setup for step 1.
		tutNumb = 0;
		NextTut();

		isOkToHit = true;

		// With no manager present the sound icon keeps its scene state and the banner calls are
		// skipped.
		if(managerScript._managerInst != null){
			if(!managerScript._managerInst.isSoundOn){
				soundOn.SetActive(false);
			}
			
			managerScript._managerInst.gmHideBanner(true);

			managerScript._managerInst.TCScreenUp();
		}

	}
	
	void Update(){
		if(isOkToHit){
			if(Input.GetMouseButtonDown(0)){
				startTap = Input.mousePosition;
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(startTap);
				if(isBallReset){
					if(Physics.Raycast(ray, out hit)){
						if(hit.transform.tag == "Player"){
							ballStartPos = _ballTrans.position;
							isBallMove = true;
							// The dragged ball sits under the pointer, so its collider is turned
							// off so that the raycast made on release can reach the board beneath
							// it.
							_ballTrans.GetComponent<SphereCollider>().enabled = false;
							_handServe.SetActive(false);
						}
					}
				}
			}
			if(isBallMove){
				if(Input.GetMouseButton(0)){
					// A fixed depth of 120 from the camera keeps the dragged ball on one plane.
					curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 120);
					curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
					_ballTrans.position = curPosition;
				}
			}
			if(Input.GetMouseButtonUp(0)){
				TapUp(Input.mousePosition);
			}
		}
	}

	void TapUp(Vector3 tapPos){
		if(isBallMove){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(tapPos);
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.tag == "board"){
					// Squares are centred on odd coordinates, so an even rounding is pushed to the
					// odd side the hit lies on: 2.3 rounds to 2 and becomes 3, 1.8 rounds to 2 and
					// becomes 1, -2.4 rounds to -2 and becomes -3, and 3.4 stays 3.
					posX = Mathf.RoundToInt(hit.point.x);
					if(posX % 2 == 0){
						if(hit.point.x > posX){
							posX++;
						}
						else{
							posX--;
						}
					}
					posY = Mathf.RoundToInt(hit.point.z);
					if(posY % 2 == 0){
						if(hit.point.z > posY){
							posY++;
						}
						else{
							posY--;
						}
					}
					// Any other square, a hit off the board, or no hit at all sends the ball back
					// to where the drag started.
					if(posX == tutTargetPos.x && posY == tutTargetPos.y){
						NextTut();
					}
					else{
						ResetBall();
					}
				}
				else{
					ResetBall();
				}
			}
			else{
				ResetBall();
			}
		}	
		else{
			// A release closer than a sixth of the screen height to the press counts as a tap (180
			// pixels at a height of 1080, by integer division); anything longer is a swipe.
			if( Vector3.Magnitude(tapPos - startTap) < (Screen.height/6) ){
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(tapPos);
				if(Physics.Raycast(ray, out hit)){
					if(hit.transform.tag == "board"){
						posX = Mathf.RoundToInt(hit.point.x);
						if(posX % 2 == 0){
							if(hit.point.x > posX){
								posX++;
							}
							else{
								posX--;
							}
						}
						posY = Mathf.RoundToInt(hit.point.z);
						if(posY % 2 == 0){
							if(hit.point.z > posY){
								posY++;
							}
							else{
								posY--;
							}
						}
						// Taps advance only at the steps that ask for a selection (2, 5, 8, 11 and
						// 12); at other steps a tap on the target does nothing.
						if(posX == tutTargetPos.x && posY == tutTargetPos.y && (tutNumb == 2 || tutNumb == 5 || tutNumb == 8 || tutNumb == 11 || tutNumb == 12)){
							NextTut();
						}
					}
				}
			}
			else{
				// Neither the direction nor the position of a swipe is checked; at steps 3, 6, 9,
				// 14 and 15 any long release hides that step's guide objects and launches the shot
				// toward a fixed square. Only steps 6 and 9 pass isHit, which knocks a piece off.
				if(tutNumb == 3){
					tut1[1].SetActive(false);
					tut1[2].SetActive(false);
					tut1[3].SetActive(false);
					StartCoroutine(
						MovePiece(_ballTrans.localPosition, new Vector3(-1, -0.5f,5), tut1[4], true, false)
					);
				}
				else if(tutNumb == 6){
					tut2[1].SetActive(false);
					tut2[2].SetActive(false);
					StartCoroutine(
						MovePiece(_ballTrans.localPosition, new Vector3(-7, -0.5f,7), tut2[4], true, true)
					);
				}
				else if(tutNumb == 9){
					tut3[2].SetActive(false);
					tut3[3].SetActive(false);
					StartCoroutine(
						MovePiece(_ballTrans.localPosition, new Vector3(7, -0.5f,3), tut3[4], true, true)
					);
				}
				else if(tutNumb == 14){
					tut5[1].SetActive(false);
					tut5[2].SetActive(false);
					tut5[3].SetActive(false);
					tut5[4].SetActive(false);
					tut5[5].SetActive(false);
					StartCoroutine(
						MovePiece(_ballTrans.localPosition, new Vector3(1, -0.5f,1), tut5[0], true, false)
					);
				}
				else if(tutNumb == 15){
					tut6[1].SetActive(false);
					tut6[2].SetActive(false);
					tut6[3].SetActive(false);
					tut6[4].SetActive(false);
					tut6[5].SetActive(false);
					tut6[6].SetActive(false);
					StartCoroutine(
						MovePiece(_ballTrans.localPosition, new Vector3(-1, -0.5f,3), tut6[0], true, false)
					);
				}
			}
		}
	}

	/// <summary>
	/// Restores the pick-up state: the ball can be grabbed again and the serve hint shows.
	/// </summary>
	void ResetBall(){
		isBallReset = true;
		isBallMove = false;
		_ballTrans.localPosition = ballStartPos;
		_ballTrans.GetComponent<SphereCollider>().enabled = true;
		_handServe.SetActive(true);
	}

	/// <summary>
	/// Each branch sets up one step; steps 7, 10 and 13 start coroutines that call NextTut again
	/// when they finish, so those steps need no input.
	/// </summary>
	void NextTut(){
		tutNumb++;

		if(tutNumb == 1){
			isBallReset = true;
			tutTargetPos = new Vector2(-1,-3);
			// The spot marker floats at height 3 above the target square.
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
		}
		else if(tutNumb == 2){
			isBallMove = false;
			tut1[5].SetActive(false);
			// The ball stays on the square where it was dropped, which equals the step 1 target.
			_ballTrans.localPosition = new Vector3(posX, -0.5f, posY);
			tutText.text = "TAP THE QUEEN";
			tut1[0].SetActive(true);
			tutTargetPos = new Vector2(-1,-7);
			isBallReset = false;
		}
		else if(tutNumb == 3){
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
			tutText.text = "SWIPE TO SERVE, THE BALL WILL BE HIT DOUBLE THE DISTANCE A PIECE MOVES";
			tut1[0].SetActive(false);
			tut1[1].SetActive(true);
			tut1[2].SetActive(true);
			tut1[3].SetActive(true);
		}
		else if(tutNumb == 4){
			// ResetBall returns the ball to where the step 1 drag started.
			tutText.text = "PERFECT! DRAG THE BALL AGAIN TO\nSET UP ANOTHER SERVE";
			tutObs[0].SetActive(false);
			tutObs[1].SetActive(true);
			ResetBall();
			tutTargetPos = new Vector2(1,-1);
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
		}
		else if(tutNumb == 5){
			isBallMove = false;
			tut2[0].SetActive(false);
			_ballTrans.localPosition = new Vector3(posX, -0.5f, posY);
			tutText.text = "TAP THE BISHOP";
			tut2[3].SetActive(true);
			tutTargetPos = new Vector2(5,-5);
			isBallReset = false;
		}
		else if(tutNumb == 6){
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
			tutText.text = "SWIPE AGAIN TO SERVE. HITTING A PIECE REMOVES IT FROM THE BOARD";
			tut2[3].SetActive(false);
			tut2[1].SetActive(true);
			tut2[2].SetActive(true);
		}
		else if(tutNumb == 7){
			// The opponent shot uses isWhite false, so the racquet swings the other way, and isHit
			// false, so no piece is removed.
			tutText.text = "AWESOME!";
			tutObs[1].SetActive(false);
			tutObs[2].SetActive(true);
			_ballTrans.localPosition = new Vector3(7,-0.5f,3);
			StartCoroutine(
					MovePiece(_ballTrans.localPosition, new Vector3(7, -0.5f,-1), tut3[0], false, false)
				);
			// Set after the coroutine starts but before it ends, so the step 9 spot uses this
			// square.
			tutTargetPos = new Vector2(7,-3);
		}
		else if(tutNumb == 8){
			tutText.text = "NOW LET'S RETURN A SHOT.\nTAP YOUR ROOK";
			tut3[1].SetActive(true);
		}
		else if(tutNumb == 9){
			tutText.text = "SWIPE TO RETURN THE BALL AND\nREMOVE THE OPPONENT ROOK";
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
			tut3[1].SetActive(false);
			tut3[2].SetActive(true);
			tut3[3].SetActive(true);
		}
		else if(tutNumb == 10){
			tutText.text = "NICE ONE!";
			tutObs[2].SetActive(false);
			tutObs[3].SetActive(true);
			_ballTrans.localPosition = new Vector3(-3,-0.5f,3);
			StartCoroutine(
					MovePiece(_ballTrans.localPosition, new Vector3(5, -0.5f,-5), tut4[0], false, false)
				);
		}
		else if(tutNumb == 11){
			tutTargetPos = new Vector2(3, -7);
			tutText.text = "SOMETIMES A GOOD RETURN IS NOT AVAILABLE. TAP TO SELECT YOUR BISHOP";
			tut4[1].SetActive(true);
		}
		else if(tutNumb == 12){
			tutText.text = "IF A PIECE CAN MAKE A RETURN, TAP THE GREEN TARGET TO REPOSITION INSTEAD";
			// The spot is placed from the step 11 target before that target is replaced, so the
			// order of these two lines matters.
			_spotTrans.position = new Vector3(tutTargetPos.x, 3, tutTargetPos.y);
			tutTargetPos = new Vector2(-1, -3);
			tut4[1].SetActive(false);
			tut4[2].SetActive(true);
			tut4[5].SetActive(true);
			tut4[7].SetActive(true);
		}
		else if(tutNumb == 13){
			tut4[2].SetActive(false);
			tut4[5].SetActive(false);
			tut4[7].SetActive(false);
			StartCoroutine(
				JustMove(new Vector3(tutTargetPos.x, -0.85f, tutTargetPos.y), tut4[8])
			);
		}
		else if(tutNumb == 14){
			_spotTrans.position = new Vector3(5,3,-7);
			_ballTrans.localPosition = new Vector3(3,-0.5f,-3);
			tutText.text = "KNIGHTS HIT THE BALL THE SAME DISTANCE AS THEIR JUMP, SWIPE TO SEE";
			tutObs[3].SetActive(false);
			tutObs[4].SetActive(true);
		}
		else if(tutNumb == 15){
			_spotTrans.position = new Vector3(-1,3,-5);
			_ballTrans.localPosition = new Vector3(-1,-0.5f,-1);
			tutText.text = "PAWNS ALWAYS HIT TWO SQUARES, EVEN AFTER A DOUBLE FIRST MOVE";
			tutObs[4].SetActive(false);
			tutObs[5].SetActive(true);
		}
		else if(tutNumb == 16){
			tutObs[5].SetActive(false);
			// Hides the instruction panel and stops all board input for the finish screen.
			tutText.transform.parent.gameObject.SetActive(false);
			isOkToHit = false;
			finishScreen.SetActive(true);
		}
	}

	/// <summary>
	/// Turns the racquet to 60*dir degrees around Y, pauses, plays a hit sound, then swings to the
	/// opposite angle; dir 1 gives 60 and then -60.
	/// </summary>
	IEnumerator RacquetSpin(Transform racquet, int dir){
		isSpinning = true;
		yield return StartCoroutine(
			Go.to(racquet, .2f, new GoTweenConfig().localRotation(new Vector3(0, (60*dir),0)).setEaseType(GoEaseType.BackInOut)).waitForCompletion()
		);
		yield return new WaitForSeconds(0.3f);

		dir = dir*-1;
		MakeHitSound();
		yield return StartCoroutine(	
			Go.to(racquet, .5f, new GoTweenConfig().localRotation(new Vector3(0, (60*dir),0)).setEaseType(GoEaseType.BounceOut)).waitForCompletion()
		);
		isSpinning = false;
	}

	/// <summary>
	/// MovePiece sends the piece to the ball, flies the ball along a three-point spline to hitPos,
	/// and optionally topples a hit piece before moving on to the next step.
	/// </summary>
	IEnumerator MovePiece(Vector3 movePos, Vector3 hitPos, GameObject pieceSelect, bool isWhite, bool isHit){
		isOkToHit = false;

		// Parks the spot marker at (1, 3, -20) while the shot animates.
		_spotTrans.position = new Vector3(1,3,-20);

		if(!isSpinning){
			if(isWhite){
				// The spin is started but not awaited, so it runs alongside the piece move.
				StartCoroutine(
					RacquetSpin(pieceSelect.transform, 1)
				);
			}
			else{
				StartCoroutine(
					RacquetSpin(pieceSelect.transform, -1)
				);
			}
		}

		yield return StartCoroutine(
			Go.to(pieceSelect.transform, .75f, new GoTweenConfig().localPosition(new Vector3(movePos.x, -.85f, movePos.z)).setEaseType(GoEaseType.BackInOut)).waitForCompletion()
		);

		
		// Apex x is halfway between ball and target, at height 6, with z fixed at 0; with the ball
		// at x 1 and the target at x -7 it is 1 + (-8/2) = -3.
		hitMid = new Vector3(_ballTrans.localPosition.x + ((hitPos.x - _ballTrans.localPosition.x) / 2), 6, 0);
		List<Vector3> claimPath = new List<Vector3>();
		claimPath.Add(_ballTrans.localPosition);
		claimPath.Add(hitMid);
		claimPath.Add(hitPos);
		GoSpline claimSpline = new GoSpline(claimPath);
		yield return StartCoroutine(
			Go.to(_ballTrans, .6f, new GoTweenConfig().positionPath(claimSpline).setEaseType(GoEaseType.QuadIn)).waitForCompletion()
		);

		if(isHit){
			// tutNumb still holds the step that launched the shot, because NextTut runs only at
			// the end.
			if(tutNumb == 6){
				// Tips the struck piece 90 degrees about X relative to its current rotation, then
				// hides it after half a second.
				yield return StartCoroutine(
					Go.to(tut2[5].transform, .2f, new GoTweenConfig().localRotation(new Vector3(90,0,0), true).setEaseType(GoEaseType.BounceOut)).waitForCompletion()
				);
				yield return new WaitForSeconds(0.5f);
				tut2[5].SetActive(false);
			}
			else if(tutNumb == 9){
				yield return StartCoroutine(
					Go.to(tut3[0].transform, .2f, new GoTweenConfig().localRotation(new Vector3(90,0,0), true).setEaseType(GoEaseType.BounceOut)).waitForCompletion()
				);
				yield return new WaitForSeconds(0.5f);
				tut3[0].SetActive(false);
			}
		}

		// Input is restored before NextTut so the next step can accept taps at once.
		isOkToHit = true;
		NextTut();
	}

	IEnumerator JustMove(Vector3 movePos, GameObject pieceSelect){
		isOkToHit = false;

		_spotTrans.position = new Vector3(1,3,-20);
		// The ball's tween is not awaited, so it leaves the board while the piece moves.
		_ballTrans.localPositionTo(.75f, new Vector3(15, 5,-15), false);

		yield return StartCoroutine(
			Go.to(pieceSelect.transform, .75f, new GoTweenConfig().localPosition(new Vector3(movePos.x, -.85f, movePos.z)).setEaseType(GoEaseType.BackInOut)).waitForCompletion()
		);

		yield return new WaitForSeconds(1.5f);

		isOkToHit = true;
		NextTut();
	}

	public void MakeHitSound(){
		// The integer Range excludes its maximum, giving 0 to 2, so soundHits needs at least three
		// clips.
		int rndChoice = UnityEngine.Random.Range(0,3);

		MakeSound(soundHits[rndChoice], 5);
	}

	void MakeSound(AudioClip originalClip, float vol){
		if(managerScript._managerInst != null){
			if(managerScript._managerInst.isSoundOn){
				// vol does not change loudness; it offsets the play point along world z from the
				// camera, and PlayClipAtPoint plays the clip at that spot.
				Vector3 zerepos = new Vector3(Camera.main.transform.position.x,
				                              Camera.main.transform.position.y,
				                              Camera.main.transform.position.z+vol);
				AudioSource.PlayClipAtPoint(originalClip, zerepos);
			}
		}
	}
	
	public void Click_Sound(){
		// The icon's active state is the toggle's source of truth, and the manager's flag is kept
		// in step with it.
		if(soundOn.activeSelf){
			soundOn.SetActive(false);
			if(managerScript._managerInst != null){
				managerScript._managerInst.isSoundOn = false;
			}
		}
		else{
			soundOn.SetActive(true);
			if(managerScript._managerInst != null){
				managerScript._managerInst.isSoundOn = true;
				managerScript._managerInst.MakeClickSound();
			}
		}
	}
	
	public void Click_Menu(){
		if(managerScript._managerInst != null){
			managerScript._managerInst.MakeClickSound();
		}
		
		// Stored on every menu click, whether or not the tutorial was finished.
		PlayerPrefs.SetInt("hasTutted",1);
		if(managerScript._managerInst != null){
			// The manager loads scene 1; without one the scene is loaded by name.
			managerScript._managerInst.TCLoad(1);
		}
		else{
			UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
		}
	}
	
	public void Click_Pause(){
		if(managerScript._managerInst != null){
			managerScript._managerInst.MakeClickSound();
		}
		
		if(pauseScreen.activeSelf){
			pauseScreen.SetActive(false);
		}
		else{
			pauseScreen.SetActive(true);
		}
	}
	
	public void Click_Game(int gameChoice){
		if(managerScript._managerInst != null){
			managerScript._managerInst.MakeClickSound();
		}
		
		if(managerScript._managerInst != null){
			// Choices 0 to 4 each open a store page, and the manager's isAmazon flag picks the
			// link scheme; other values, or a missing manager, open nothing.
			if(gameChoice == 0){
				if(!managerScript._managerInst.isAmazon){
					Application.OpenURL("market://details?id=com.examplestudio.rwc");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.examplestudio.rwc");
				}
			}
			else if(gameChoice == 1){
				if(!managerScript._managerInst.isAmazon){
					Application.OpenURL("market://details?id=com.examplestudio.sailing");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.examplestudio.sailing");
				}
			}
			else if(gameChoice == 2){
				if(!managerScript._managerInst.isAmazon){
					Application.OpenURL("market://details?id=com.examplestudio.arshooter");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.examplestudio.arshooter");
				}
			}
			else if(gameChoice == 3){
				if(!managerScript._managerInst.isAmazon){
					Application.OpenURL("market://details?id=com.examplestudio.vball");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.examplestudio.vball");
				}
			}
			else if(gameChoice == 4){
				if(!managerScript._managerInst.isAmazon){
					Application.OpenURL("market://details?id=com.examplestudio.lir");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.examplestudio.lir");
				}
			}
		}
	}
}
