/*
 * Keeps one persistent ReviewController that asks for a store review every askAfterNumberOfGames
 * games until the player answers. checkReviewCondition reads SaveController's game count and
 * schedules requestReview, which shows a localized EtceteraAndroid alert. While enabled, the
 * component listens for alert button clicks; both Yes and Cancel set reviewMade and call SaveData,
 * and Yes also opens the Play Store review page.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReviewController : MonoBehaviour
{
public static ReviewController instance;

public bool reviewMade;
public int askAfterNumberOfGames;

[Header("CHANGE IN SHARE CONTROLLER TOO!")]
public string AppStoreIdentifier;
void Awake () {

if( instance == null ) {
instance = this;
}
else {
Destroy(gameObject);
}

DontDestroyOnLoad(gameObject);

}

void OnEnable() {

EtceteraAndroidManager.alertButtonClickedEvent += buttonClickedEvent;

}

void OnDisable() {

EtceteraAndroidManager.alertButtonClickedEvent -= buttonClickedEvent;

}

public bool checkReviewCondition() {

// A zero askAfterNumberOfGames throws DivideByZeroException here; with 3, the alert fires at
// totalGames 0, 3, 6 and so on.
int remainder = SaveController.instance.totalGames%askAfterNumberOfGames;

if ( (!reviewMade) && (remainder==0) )
{
Debug.Log("REVIEW LAUNCHING!!!!!!!!!!!!!!!!!!!!!!!!!");

requestReviewAfter(0.4f);
return true;
}

return false;

}

public void requestReviewAfter(float seconds) {

// Invoke finds the method by its string name, so renaming requestReview means updating this
// string.
Invoke("requestReview", seconds);

}

public void requestReview() {

EtceteraAndroid.showAlert(LocalizationManager.GetTermTranslation("Rate us"), LocalizationManager.GetTermTranslation("Like the game? Leave a review :)" ), LocalizationManager.GetTermTranslation("Yes"), LocalizationManager.GetTermTranslation("Cancel") );

}

void buttonClickedEvent( string buttonClicked )
{
// Clicks are matched against the same localized labels passed to showAlert, so the two must use
// identical terms.
if (buttonClicked == LocalizationManager.GetTermTranslation("Yes"))
{
reviewMade = true;
SaveController.instance.SaveData();
openReviewPage();
}

if (buttonClicked == LocalizationManager.GetTermTranslation("Cancel"))
{
reviewMade = true;
SaveController.instance.SaveData();
}

}

void openReviewPage() {

EtceteraAndroid.openReviewPageInPlayStore();

}

}
