/*
 * Captures the gameplay view and shares it with a message and a Play Store link through
 * EtceteraAndroid's native share intent. TakeScreenshot hides the overlay canvases and shows
 * gameplay, waits about one frame, and then starts ShowCanvas. ShowCanvas captures to
 * screenshotFilename and waits until end of frame, then calls launchSharing 0.5 s later.
 * launchSharing restores the game-over UI and passes the path from pathToSharedImage, which is
 * persistentDataPath joined with that same filename. launchFacebookLike separately opens the
 * configured Facebook page in a browser.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class ShareController : MonoBehaviour {

public static ShareController instance;

	public string screenshotFilename;

	public WWW androidHandicapImage;

	public string androidWebImageURL;

	public string androidApplicationID;

	public string hashTag;

    private Texture2D screenshotTexture;

[Header("FACEBOOK LIKE SETTINGS")]
public string facebookID;

public string facebookDirectURL;

[Header("CHANGE IN REVIEW CONTROLLER TOO!")]
public string iosApplicationID;

void Awake () {

if( instance == null ) {
instance = this;
}
else {
Destroy(gameObject);
}

DontDestroyOnLoad(gameObject);

}

public void launchFacebookLike() {

string facebookURL = "fb://profile/" + facebookID;

string directFacebookURL = "https://www.facebook.com/" + facebookDirectURL;

Application.OpenURL( directFacebookURL );

}

public void launchSharing() {

// Reverses TakeScreenshot's canvas changes so the game-over screen is back before the share sheet
// opens.
CanvasManager.instance.gameplayCanvas.SetActive(false);
CanvasManager.instance.frontUI.SetActive(true);
CanvasManager.instance.gameOverPanel.SetActive(true);
CanvasManager.instance.gameOverCanvas.SetActive(true);
GameManager.instance.RefreshGameOverScreen();

string imagePathForSharing = pathToSharedImage();

string messageForSharing = LocalizationManager.GetTermTranslation("OMG! I reached")+" "+LocalizationManager.GetTermTranslation("Level")+" "+GameManager.instance.score+" "+LocalizationManager.GetTermTranslation("in #")+hashTag+" "+LocalizationManager.GetTermTranslation("! Can you beat my score?");

string applicationAppStoreLink = "https://play.google.com/store/apps/details?id=" + androidApplicationID;

// The file check is only logged; sharing goes ahead with the path either way.
Debug.Log("Screenshot exists: " + screenshotExists());

EtceteraAndroid.shareWithNativeShareIntent( messageForSharing + " "+applicationAppStoreLink, hashTag, "Speed Golf", imagePathForSharing );

}

public bool screenshotExists () {

string pathToSavedImage = pathToSharedImage();
Debug.Log("checking if file exists -> " + pathToSavedImage);

if ( File.Exists(pathToSavedImage) ) {
      
    return true;

}
else {
      return false;
}

}

public string pathToSharedImage() {

return Path.Combine( Application.persistentDataPath, screenshotFilename );

}

public void TakeScreenshot()
{
CanvasManager.instance.gameOverCanvas.SetActive(false);
CanvasManager.instance.gameOverPanel.SetActive(false);
CanvasManager.instance.frontUI.SetActive(false);
CanvasManager.instance.gameplayCanvas.SetActive(true);
// 0.0167 s is 1/60 s, about one frame at 60 fps, so the canvas swap can render before capture
// begins.
Invoke("StartCapture", 0.01666666666666666666666666666667f);
}

public void StartCapture()
{
// The coroutine is started by its string name, so renaming ShowCanvas means updating this string.
StartCoroutine("ShowCanvas");
}

IEnumerator ShowCanvas()
{
Application.CaptureScreenshot(screenshotFilename);
yield return new WaitForEndOfFrame();
// launchSharing is also called by name, after an extra half second that comes before the saved
// image path is handed to the share intent.
Invoke("launchSharing", 0.5f);
}

}
