// Stand-in for the native Android dialogs plug-in (device UI). It prints the alert, share sheet or store page
// it would show ("[alert] ...", "[share] ...", "[store] ..."); the host presses a button of the shown alert.
using System;
using System.Linq;

public static class EtceteraAndroid
{
    internal static string[] shownButtons = new string[0];

    public static void showAlert(string title, string message, string positiveButton, string negativeButton = null)
    {
        shownButtons = new[] { positiveButton, negativeButton }.Where(label => label != null).ToArray();
        Console.WriteLine("[alert] " + title + ": " + message + " [" + string.Join("] [", shownButtons) + "]");
    }

    public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string pathToImage)
    {
        Console.WriteLine("[share] " + chooserTitle + " | " + subject + " | " + text + " | " + pathToImage);
    }

    public static void openReviewPageInPlayStore() { Console.WriteLine("[store] review page opened"); }
}

public static class EtceteraAndroidManager
{
    public static Action<string> alertButtonClickedEvent = delegate { };

    /// <summary>Presses the button with that label on the shown alert, which then closes; false when there is none.</summary>
    public static bool alertButtonClicked(string label)
    {
        if (!EtceteraAndroid.shownButtons.Contains(label)) return false;
        EtceteraAndroid.shownButtons = new string[0];
        Console.WriteLine("[alert] pressed " + label);
        alertButtonClickedEvent(label);
        return true;
    }
}
