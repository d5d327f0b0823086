using UnityEngine;

public class screenshot : MonoBehaviour {

    int pic = 0;

    void Update () {
	
	    if(Input.GetKeyDown(KeyCode.Space)){
            // Skips numbers saved in earlier sessions, so they are not overwritten.
            while(System.IO.File.Exists("/Users/bravaria/Documents/Me/unity/SCREENS/tennischess/screens/"+pic.ToString()+".png")){
                pic++;
            }
            ScreenCapture.CaptureScreenshot("/Users/bravaria/Documents/Me/unity/SCREENS/tennischess/screens/"+pic.ToString()+".png");
            // Increments after each capture so every screenshot gets its own numbered file.
            pic++;
        }
	}
}
