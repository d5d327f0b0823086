/*
 * Runs the main menu scene. Start scales every text to the screen height, moves the settings panel
 * and the five menu pieces off-screen, and then MenuStart slides the pieces back in. BallMove
 * restarts itself after each volley, so a ball keeps arcing between two king pieces that take
 * turns swinging; after each volley the king that will receive next moves to a random spot. Button
 * handlers go through the static managerScript._managerInst when it exists and otherwise load
 * scenes directly. The "hasGDPR" PlayerPrefs value decides which consent dialog and settings label
 * are shown: 0 means unanswered, and 1 and 2 are set by the dialogs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuPlayScript : MonoBehaviour
{
	public Transform _ballTrans;
	public Transform _whiteKingTrans;
	public Transform _blackKingTrans;

	int dir;
	/// <summary>
	/// The ball flies from firstHit to secondHit, and the two are swapped after every volley so the
	/// next shot starts where the last one landed.
	/// </summary>
	Vector3 firstHit;
	Vector3 secondHit;
	/// <summary>
	/// The king that swings during the current volley; it alternates between the two kings.
	/// </summary>
	Transform _hitterTrans;
	Vector3 newHit;

	public Text[] titleText;
	public Text[] butText;

	public GameObject soundOn;
	/// <summary>
	/// isLooking blocks overlapping OpenFacebookPage runs, and OnApplicationPause sets leftApp to
	/// show the app lost focus after the app link was opened.
	/// </summary>
	bool isLooking;
	bool leftApp;

	public Transform _settingsTrans;
	public Text[] settingsText;

	public GameObject _gdpr1Ob;
	public Text[] gdpr1Text;

	public GameObject _gdpr2Ob;
	public Text[] gdpr2Text;

	public GameObject _rateOb;
	public Text[] rateText;

	public GameObject _gamesOb;
	public Text[] gameText;
	public Text gameTit;

	public Transform[] menuStart;
	/// <summary>
	/// Start fills one entry per menuStart element and indexes menuStart[0] to [4] directly, so
	/// menuStart must hold exactly five transforms.
	/// </summary>
	Vector3[] menuStartPos = new Vector3[]{Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero};

	/// <summary>
	/// MusicFade sets this and nothing clears it, so only the first load or tutorial click starts
	/// the fade.
	/// </summary>
	bool isFading;

	public GameObject musicOb;

	void Start()
	{
		// Integer division keeps sizes proportional to screen height; a 1080-pixel screen gives a
		// title size of 1080 / 7 = 154.
		titleText[0].fontSize = Screen.height / 7;
		titleText[1].fontSize = Screen.height / 7;

		// The panel waits one screen width to the right, and Click_Settings slides it between
		// there and x = 0.
		_settingsTrans.localPosition = new Vector3(Screen.width, 0f, 0f);
		settingsText[0].fontSize = Screen.height / 14;
		settingsText[1].fontSize = Screen.height / 17;
		settingsText[2].fontSize = Screen.height / 18;

		gdpr1Text[0].fontSize = Screen.height / 26;
		gdpr1Text[1].fontSize = Screen.height / 14;

		gdpr2Text[0].fontSize = Screen.height / 22;
		gdpr2Text[1].fontSize = Screen.height / 14;
		gdpr2Text[2].fontSize = Screen.height / 14;

		rateText[0].fontSize = Screen.height / 16;
		rateText[1].fontSize = Screen.height / 12;

		gameTit.fontSize = (int)(Screen.height / 15.0f);
		foreach(Text gT in gameText)
		{
			gT.fontSize = (int)(Screen.height / 21.0f);
		}


		foreach(Text tT in butText)
		{
			tT.fontSize = Screen.height / 20;
		}

		// The designed positions are saved before the offsets below, so MenuStart can tween each
		// piece back to its layout spot.
		int i = 0;
		foreach(Transform mS in menuStart)
		{
			menuStartPos[i] = mS.localPosition;
			i++;
		}

		// Pieces 0 to 2 start half a screen below, piece 3 a screen to the right and piece 4 a
		// screen to the left.
		menuStart[0].localPosition = new Vector3(menuStartPos[0].x, menuStartPos[0].y - (Screen.height / 2), menuStartPos[0].z);
		menuStart[1].localPosition = new Vector3(menuStartPos[1].x, menuStartPos[1].y - (Screen.height / 2), menuStartPos[1].z);
		menuStart[2].localPosition = new Vector3(menuStartPos[2].x, menuStartPos[2].y - (Screen.height / 2), menuStartPos[2].z);
		menuStart[3].localPosition = new Vector3(menuStartPos[3].x + Screen.width, menuStartPos[3].y, menuStartPos[3].z);
		menuStart[4].localPosition = new Vector3(menuStartPos[4].x - Screen.width, menuStartPos[4].y, menuStartPos[4].z);

		firstHit = new Vector3(8.5f, 1.6f, 6F);
		secondHit = new Vector3(0.25f, 1.6f, 4F);

		_hitterTrans = _whiteKingTrans;

		// Without a manager, music always plays; with one, the stored sound setting decides.
		if(managerScript._managerInst != null)
		{
			if(!managerScript._managerInst.isSoundOn)
			{
				soundOn.SetActive(false);
			}
			else
			{
				musicOb.GetComponent<AudioSource>().Play();
			}
		}else{
			musicOb.GetComponent<AudioSource>().Play();
		}

		StartCoroutine(BallMove());
			
		// GetInt returns 0 for a missing key, so a first launch shows the first consent dialog.
		if(PlayerPrefs.GetInt("hasGDPR") == 0)
		{
			_gdpr1Ob.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("hasGDPR") == 1){
			settingsText[1].text = "TURN OFF TARGETTED ADS";
		}
		else if(PlayerPrefs.GetInt("hasGDPR") == 2)
		{
			settingsText[1].text = "TURN ON TARGETTED ADS";
			if(managerScript._managerInst != null)
			{
				// An earlier opt-out (state 2) is applied to the manager again at every launch.
				managerScript._managerInst.ChangeGDPR(true);
			}
		}

		if(managerScript._managerInst != null)
		{
			if(managerScript._managerInst.whiteWins > 1)
			{
				// Range with ints excludes the top, so rInt is 0 to 4: a 1 in 5 chance of the rate
				// dialog (only if not rated yet), 1 in 5 for the games panel, and otherwise
				// nothing.
				int rInt = UnityEngine.Random.Range(0, 5);

				if(rInt == 0)
				{
					if(PlayerPrefs.GetInt("hasRated") == 0)
					{
						_rateOb.SetActive(true);
					}
				}
				else if(rInt == 1)
				{
					_gamesOb.SetActive(true);
				}
			}

			managerScript._managerInst.TCScreenUp();
		}

		StartCoroutine(MenuStart());

		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.gmLoadBanner();
		}
	}

	IEnumerator BallMove()
	{

		// The swing runs alongside the ball tween and is not awaited.
		StartCoroutine(MenuPlay(_hitterTrans));
			
		List<Vector3> points = new List<Vector3>();
		points.Add(firstHit);
		// The middle control point at height 2.5 lifts the spline into an arc above both hit
		// points.
		points.Add(new Vector3(4.125f, 2.5f, 5f));
		points.Add(secondHit);

		GoSpline spline = new GoSpline(points, false);

		// The short delay lets the swing begin before the ball leaves.
		yield return new WaitForSeconds(0.1f);

		yield return StartCoroutine(Go.to(_ballTrans, 0.9f, new GoTweenConfig()
			.positionPath(spline, false, GoLookAtType.None, null)
			.setEaseType(GoEaseType.ExpoEaseIn)).waitForCompletion());

		Vector3 nextHit = firstHit;
		firstHit = secondHit;
		secondHit = nextHit;

		if(_hitterTrans == _whiteKingTrans)
		{
			_hitterTrans = _blackKingTrans;
			// After the swap, secondHit is overwritten with the receiver's new spot; newHit (7.5,
			// 0, 3) gives a landing point of (7.25, 1.6, 4).
			newHit = new Vector3(Random.Range(6.75f, 8.75f), 0f, Random.Range(0f, 8.75f));

			_whiteKingTrans.localPositionTo(0.5f, newHit, false);
			secondHit = new Vector3(newHit.x - 0.25f, newHit.y + 1.6f, newHit.z + 1F);
		}
		else
		{
			_hitterTrans = _whiteKingTrans;
			newHit = new Vector3(Random.Range(0f, 2f), 0f, Random.Range(0f, 8.75f));

			_blackKingTrans.localPositionTo(0.5f, newHit, false);
			secondHit = new Vector3(newHit.x + 0.25f, newHit.y + 1.6f, newHit.z - 1F);
		}

		// Each run starts a fresh coroutine and then ends, so the rally loops without nesting
		// until the object is destroyed.
		StartCoroutine(BallMove());


	}

	/// <summary>
	/// The hitter winds back to a yaw of -70 over 0.2 s, then swings through to 10 over 0.4 s;
	/// nothing waits on the final pause.
	/// </summary>
	IEnumerator MenuPlay(Transform hitter)
	{
		
		yield return StartCoroutine(Go.to(hitter, 0.2f, new GoTweenConfig()
			.localRotation(new Vector3(0, -70f, 0), false)
			.setEaseType(GoEaseType.BackEaseIn)).waitForCompletion());

		yield return StartCoroutine(Go.to(hitter, 0.4f, new GoTweenConfig()
			.localRotation(new Vector3(0, 10f, 0), false)
			.setEaseType(GoEaseType.BackEaseOut)).waitForCompletion());
	
		yield return new WaitForSeconds(0.4f);
	}

	/// <summary>
	/// With a manager, the chosen mode is stored and TCLoad(2) is called; without one, the
	/// "newlevel" scene is loaded directly.
	/// </summary>
	public void Click_Load(bool isSingle)
	{
		if(!isFading)
		{
			StartCoroutine(MusicFade());
		}

		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.isSingleplayer = isSingle;
			managerScript._managerInst.MakeClickSound();
			managerScript._managerInst.TCLoad(2);
		}else{
			SceneManager.LoadScene("newlevel");
		}
	}

	public void Click_Tut()
	{
		if(!isFading)
		{
			StartCoroutine(MusicFade());
		}

		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
			managerScript._managerInst.TCLoad(3);
		}else{
			SceneManager.LoadScene("tut");
		}
	}

	/// <summary>
	/// The soundOn object's active state is the toggle's state; the click sound plays only when
	/// sound is being turned on.
	/// </summary>
	public void Click_Sound()
	{
		if(soundOn.activeSelf)
		{
			soundOn.SetActive(false);
			musicOb.GetComponent<AudioSource>().Pause();
			if(managerScript._managerInst != null)
			{
				managerScript._managerInst.isSoundOn = false;
			}
		}
		else
		{
			musicOb.GetComponent<AudioSource>().Play();
			soundOn.SetActive(true);
			if(managerScript._managerInst != null)
			{
				managerScript._managerInst.isSoundOn = true;
				managerScript._managerInst.MakeClickSound();
			}
		}
	}

	public void Click_FB()
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		if(!isLooking)
		{
			StartCoroutine(OpenFacebookPage());
		}
	}

	public void Click_Settings()
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		// The exact compare matches only a panel resting at zero, since the tween ends on
		// Vector3.zero; any other x, including mid-slide, sends it to zero.
		if(_settingsTrans.localPosition.x == 0f)
		{
			_settingsTrans.localPositionTo(0.25f, new Vector3(Screen.width, 0, 0), false);
		}else{
			_settingsTrans.localPositionTo(0.25f, Vector3.zero, false);
		}
	}

	public void Click_GDPR1()
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		PlayerPrefs.SetInt("hasGDPR", 1);
		_gdpr1Ob.SetActive(false);
	}

	public void Click_GDPR2()
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		// If ads are already opted out (2), one click turns them back on; otherwise the
		// confirmation dialog opens and Click_GDPR2Check handles the answer.
		if(PlayerPrefs.GetInt("hasGDPR") == 2)
		{
			PlayerPrefs.SetInt("hasGDPR", 1);
			settingsText[1].text = "TURN OFF TARGETTED ADS";
			if(managerScript._managerInst != null)
			{
				managerScript._managerInst.ChangeGDPR(false);
			}
		}
		else
		{
			_gdpr2Ob.SetActive(true);
		}
	}

	public void Click_GDPR2Check(bool isYes)
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		// Only a yes stores 2 and tells the manager; both answers close the dialog.
		if(isYes)
		{
			PlayerPrefs.SetInt("hasGDPR", 2);
			settingsText[1].text = "TURN ON TARGETTED ADS";
			if(managerScript._managerInst != null)
			{
				managerScript._managerInst.ChangeGDPR(true);
			}
		}

		_gdpr2Ob.SetActive(false);
	}


	public void Click_Rate(bool isRate)
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		// A store page opens only when a manager exists, but hasRated is set either way, so the
		// rate dialog is not offered again; only declining hides the dialog.
		if(isRate)
		{
			if(managerScript._managerInst != null)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.tennischess");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.tennischess");
				}
			}

			PlayerPrefs.SetInt("hasRated", 1);
		}
		else
		{
			_rateOb.SetActive(false);
		}
	}

	public void Click_GameClose()
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		_gamesOb.SetActive(false);
	}

	public void Click_Game(int gameChoice)
	{
		if(managerScript._managerInst != null)
		{
			managerScript._managerInst.MakeClickSound();
		}

		// Choices 0 to 4 each open one store page, other values do nothing, and nothing opens
		// without a manager.
		if(managerScript._managerInst != null)
		{
			if(gameChoice == 0)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.rwc");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.rwc");
				}
			}

			if(gameChoice == 1)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.sailing");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.sailing");
				}
			}

			if(gameChoice == 2)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.arshooter");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.arshooter");
				}
			}

			if(gameChoice == 3)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.vball");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.vball");
				}
			}

			if(gameChoice == 4)
			{
				if(!managerScript._managerInst.isAmazon)
				{
					Application.OpenURL("market://details?id=com.example.lir");
				}
				else{
					Application.OpenURL("amzn://apps/android?p=com.example.lir");
				}
			}
		}
	}

	IEnumerator OpenFacebookPage()
	{
		isLooking = true;
		leftApp = false;
		//LOOKS TO APP	
		Application.OpenURL ("fb://page/000000000000000");

		// If the app link opened, the app pauses during this second and leftApp is set, so the web
		// fallback is skipped.
		yield return new WaitForSeconds(1);

		//LOOKS TO WEB
		if(leftApp == true)
		{
			leftApp = false;
		}else{
			Application.OpenURL ("https://www.facebook.com/studiopage");
		}
		isLooking = false;
	}

	/// <summary>
	/// Unity calls this when the application pause state changes; any call during the wait counts
	/// as having left the app.
	/// </summary>
	void OnApplicationPause() {
		leftApp = true;
	}

	IEnumerator MenuStart()
	{
		// After half a second, all five pieces are tweened back at once and none of the tweens is
		// awaited.
		yield return new WaitForSeconds(0.5f);

		Go.to(menuStart[3], 0.5f, new GoTweenConfig()
			.localPosition(menuStartPos[3], false)
			.setEaseType(GoEaseType.BackEaseOut));

		Go.to(menuStart[4], 0.5f, new GoTweenConfig()
			.localPosition(menuStartPos[4], false)
			.setEaseType(GoEaseType.BackEaseOut));

		Go.to(menuStart[1], 0.5f, new GoTweenConfig()
			.localPosition(menuStartPos[1], false)
			.setEaseType(GoEaseType.BackEaseOut));

		Go.to(menuStart[0], 0.5f, new GoTweenConfig()
			.localPosition(menuStartPos[0], false)
			.setEaseType(GoEaseType.BackEaseOut));

		Go.to(menuStart[2], 0.5f, new GoTweenConfig()
			.localPosition(menuStartPos[2], false)
			.setEaseType(GoEaseType.BackEaseOut));
	}

	IEnumerator MusicFade()
	{
		isFading = true;

		// The music object's transform moves to (0, 0, 100) over two seconds before the object is
		// deactivated, which stops its playback.
		yield return StartCoroutine(Go.to(musicOb.transform, 2f, new GoTweenConfig()
			.position(new Vector3(0, 0, 100f), false)
			.setEaseType(GoEaseType.Linear)).waitForCompletion());

		musicOb.SetActive(false);

	}
}
