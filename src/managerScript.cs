/*
 * Persistent singleton that owns the loading overlay and the sound setting, and forwards ad calls
 * to the adScript on the same GameObject. The first instance registers itself, survives scene
 * loads and starts the first transition after three seconds. TLoad slides the overlay in, holds,
 * then acts on a level code. TCScreenUp slides it out when the next scene's GUI starts, and
 * isLoading drops any transition requested while another runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class managerScript : MonoBehaviour {
	
	public static managerScript _managerInst;
	
	public bool isSingleplayer;
	public bool isSoundOn;
	public int whiteWins;
	
	public Transform _loadTrans;
	bool isLoading;
	
	public Text loadText;
	
	private Vector3 loadScreenOff;
	private adScript _ad;
	
	// sounds
	public AudioClip clickSound;
	
	public bool isAmazon;
	
	// Use this for initialization
	void Start () {
		// Later instances skip all setup and never replace the registered one.
		if(_managerInst == null) {
			_managerInst = this;
			_ad = this.gameObject.GetComponent<adScript>();
			
			// Scales text with the screen, e.g. a height of 1080 gives size 90.
			loadText.fontSize = (int)(Screen.height / 12);
		
			// One screen width to the right, which places the overlay fully off-screen.
			loadScreenOff = new Vector3(Screen.width,0f,0f);
		
			_loadTrans.localPosition = loadScreenOff;
			
			whiteWins = 0;
		
			isSoundOn = true;
		
			DontDestroyOnLoad(this.gameObject);
		
			StartCoroutine(StartGame());
		}
	}

	IEnumerator StartGame() {
		yield return new WaitForSeconds(3f);
		
		TCLoad(0);
	}

	// load screens
	public void TCScreenUp() {
		if(!isLoading) {
			StartCoroutine(LoadScreenUp());
		}
	}

	/// <summary>
	/// Slides out over 0.5 seconds, then deactivates the overlay so it no longer covers the scene.
	/// </summary>
	IEnumerator LoadScreenUp() {
		isLoading = true;
		
		yield return StartCoroutine(Go.to(_loadTrans, 0.5f, new GoTweenConfig().localPosition(loadScreenOff, false)
			.setEaseType(GoEaseType.SineIn)).waitForCompletion());
		
		_loadTrans.gameObject.SetActive(false);
		
		isLoading = false;
	}
	
	public void TCLoad(int level) {
		if(!isLoading) {
			StartCoroutine(TLoad(level));
		}
	}
	
	/// <summary>
	/// Codes: 0 first start, 1 menu, 2 newlevel, 3 tutorial, 4 show ad, 5 and above menu. For code
	/// 4 no scene loads; the overlay stays until adScript requests 5 or 6.
	/// </summary>
	IEnumerator TLoad(int whichLevel) {
		isLoading = true;
		_loadTrans.gameObject.SetActive(true);
		
		if(whichLevel == 4) {
			ChangeLoadText("AD LOADING ...");
		} else if(whichLevel == 5) {
			ChangeLoadText("THANK YOU!");
		} else if(whichLevel == 6) {
			ChangeLoadText("AD FAILED");
		} else {
			ChangeLoadText("LOADING ...");
		}
		
		yield return StartCoroutine(Go.to(_loadTrans, 0.25f, new GoTweenConfig().localPosition(Vector3.zero, false)
			.setEaseType(GoEaseType.SineOut)).waitForCompletion());
		
		// Holds the covered screen for two seconds so the message stays readable before the scene
		// changes.
		yield return new WaitForSeconds(2);
		
		if(whichLevel == 0) { // start
			// GetInt returns 0 when the key was never saved, so a first run goes to the tutorial.
			if(PlayerPrefs.GetInt("hasTutted") == 0) {
				SceneManager.LoadScene ("tut");
			} else {
				SceneManager.LoadScene ("menu");
			}
		} else if (whichLevel == 1) { // to menu
			SceneManager.LoadScene ("menu");
		} else if (whichLevel == 2) { // to newlevel
			
			SceneManager.LoadScene ("newlevel");
		} else if (whichLevel == 3) { // tut
			SceneManager.LoadScene ("tut");
		} else if(whichLevel == 4) { // ad
			_ad.Click_ShowAd();
		} else if(whichLevel >= 5){ // reload menu from after ad instance
			SceneManager.LoadScene("menu");	
		}
		
		isLoading = false;
	}
	
	public void ChangeLoadText(string newText) {
		loadText.text = newText;
	}
	
    public void ChangeGDPR(bool isRes) {
		_ad.RemoveDataCollection(isRes);
	}
	
	public void gmHideBanner(bool isHide) {
        _ad.HideBannerAd(isHide);
    }
	
    public void gmLoadBanner() {
        _ad.Click_ShowBanner();
    }
	
	//SOUNDS
	public void MakeClickSound() {
		MakeSound(clickSound, 5f);
	}
	
	/// <summary>
	/// vol is not a volume. It pushes the sound source that many units along world z from the
	/// camera before playing the clip there.
	/// </summary>
	private void MakeSound(AudioClip originalClip, float vol) {
		if(isSoundOn) {
			Vector3 pos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + vol);
			AudioSource.PlayClipAtPoint(originalClip, pos);
		}
	}
}
