using UnityEngine;

public class screenshot : MonoBehaviour {

    int pic = 0;

    void Update () {
	
	    if(Input.GetKeyDown(KeyCode.Space)){
            string folder = "/Users/bravaria/Documents/Me/unity/SCREENS/tennischess/screens/";
            // Skips numbers saved in earlier sessions, so they are not overwritten.
            while(System.IO.File.Exists(folder+pic.ToString()+".png")){
                pic++;
            }
            ScreenCapture.CaptureScreenshot(folder+pic.ToString()+".png");
            // Increments after each capture so every screenshot gets its own numbered file.
            pic++;
        }
	}
}
