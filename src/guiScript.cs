/*
 * Handles the in-scene buttons: reload, pause overlay, sound toggle and store links. Each click
 * goes through the persistent manager when one exists. If the scene was opened without it, reload
 * loads the menu directly and click sounds are skipped. Start also matches the sound icon to the
 * saved setting and slides the loading overlay away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class guiScript : MonoBehaviour {
	
	public GameObject pauseScreen;
	public GameObject soundOn;
	
	// Use this for initialization
	void Start () {
		if(managerScript._managerInst != null) {
			
			if(!managerScript._managerInst.isSoundOn) {
				soundOn.SetActive(false);
			}
			
			// Slides the loading overlay off-screen now that this scene is ready.
			managerScript._managerInst.TCScreenUp();
		}
	}
	
	public void Click_Reload() {
		
		if(managerScript._managerInst != null) {
			
			managerScript._managerInst.MakeClickSound();
			// Level 4 shows "AD LOADING ..." and then tries to show the interstitial rather than
			// loading a scene.
			managerScript._managerInst.TCLoad(4);
		} else {
			SceneManager.LoadScene("menu");
		}
	}
	
	public void Click_Pause() {
		
		if(managerScript._managerInst != null) {
			managerScript._managerInst.MakeClickSound();
		}
		
		// Only toggles the overlay's visibility; game time is not changed here.
		if(pauseScreen.activeSelf) {
			pauseScreen.SetActive(false);
		} else {
			pauseScreen.SetActive(true);
		}

	}
	
	public void Click_Game(int gameChoice) {
		
		if(managerScript._managerInst != null) {
			managerScript._managerInst.MakeClickSound();
		} 
		
		if(managerScript._managerInst != null) {
			if(gameChoice == 0) { // rwc
				if(!managerScript._managerInst.isAmazon) {
					Application.OpenURL ("market://details?id=com.example.rwc");
				} else {
					Application.OpenURL("amzn://apps/android?p=com.example.rwc");
				}
			} else if(gameChoice == 1) { // sailing 
				if(!managerScript._managerInst.isAmazon) {
					Application.OpenURL ("market://details?id=com.example.sailing");
				} else {
					Application.OpenURL("amzn://apps/android?p=com.example.sailing");
				}		
			} else if(gameChoice == 2) { // arshooter
				if(!managerScript._managerInst.isAmazon) {
					Application.OpenURL ("market://details?id=com.example.arshooter");
				} else {
					Application.OpenURL("amzn://apps/android?p=com.example.arshooter");
				}
			} else if(gameChoice == 3) { // vball
				if(!managerScript._managerInst.isAmazon) {
					Application.OpenURL ("market://details?id=com.example.vball");
				} else {
					Application.OpenURL("amzn://apps/android?p=com.example.vball");
				}
			} else if(gameChoice == 4) { // lir
				if(!managerScript._managerInst.isAmazon) {
					Application.OpenURL ("market://details?id=com.example.lir");
				} else {
					Application.OpenURL("amzn://apps/android?p=com.example.lir");
				}
			}
		}
	}
	
	/// <summary>
	/// The icon's active state is the source of truth. The click sound plays only when turning
	/// sound on, after isSoundOn is set true, because MakeSound checks it.
	/// </summary>
	public void Click_Sound() {
		if(soundOn.activeSelf) {
			soundOn.SetActive(false);
			
			if(managerScript._managerInst != null) {
				managerScript._managerInst.isSoundOn = false;
			}
		} else {
			soundOn.SetActive(true);
			
			if(managerScript._managerInst != null) {
				managerScript._managerInst.isSoundOn = true;
				managerScript._managerInst.MakeClickSound();
			}
		}
	}
}
