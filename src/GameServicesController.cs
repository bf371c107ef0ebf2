using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class GameServicesController : MonoBehaviour
{

    public string leaderboard_android;
    public string leaderboard_ios;
    public string[] achievementStringsIOs;
    public string[] achievementStringsAndroid;

    public static GameServicesController instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        launchGameServices();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
        }
    }

    public void authenticatePlayer()
    {
        #if UNITY_ANDROID
        PlayGameServices.attemptSilentAuthentication();
        #endif
    }

    public void launchGameServices()
    {
        Debug.Log("launching Game Services!");

        Debug.Log("GOOGLE PLAYSERVICE");
        authenticatePlayer();
    }

    public void handleGameData()
    {
        Invoke("invokedSubmitHighscore", 0.1f);
        Invoke("invokedSubmitAchievements", 0.2f);
    }

    void invokedSubmitHighscore()
    {
        instance.submitHighscore(GameManager.instance.score);
    }

    void invokedSubmitAchievements()
    {
        instance.submitAchievements(GameManager.instance.score, SaveController.instance.totalScore, SaveController.instance.totalGames);
    }

    public void showAchievements()
    {
        #if UNITY_ANDROID
        PlayGameServices.showAchievements();
        #endif
    }

    public void showLeaderboards()
    {

        #if UNITY_ANDROID
        PlayGameServices.showLeaderboard(leaderboard_android);
        #endif
    }

    public void submitHighscore(int theScore)
    {
        if (theScore <= 0)
        {
            return;
        }
        #if UNITY_ANDROID
        PlayGameServices.submitScore(leaderboard_android, theScore, "");

        #endif
    }

    public void submitAchievements(int theScore, int totalScore, int gamesPlayed)
    {
        float scoreAchievement1 = 50f;
        float scoreAchievement2 = 150f;
        float scoreAchievement3 = 300f;

        int gamesPlayedAchievement1 = 50;
        int gamesPlayedAchievement2 = 100;
        int gamesPlayedAchievement3 = 200;

        float totalScoreAchievement1 = 500f;
        float totalScoreAchievement2 = 1000f;
        float totalScoreAchievement3 = 10000f;

        #if UNITY_ANDROID

        PlayGameServices.incrementAchievement(achievementStringsAndroid[0], 1);
        PlayGameServices.incrementAchievement(achievementStringsAndroid[1], 1);
        PlayGameServices.incrementAchievement(achievementStringsAndroid[2], 1);

        if (theScore >= scoreAchievement1)
        {
            PlayGameServices.unlockAchievement(achievementStringsAndroid[3], true);
        }
        if (theScore >= scoreAchievement2)
        {
            PlayGameServices.unlockAchievement(achievementStringsAndroid[4], true);
        }
        if (theScore >= scoreAchievement3)
        {
            PlayGameServices.unlockAchievement(achievementStringsAndroid[5], true);
        }

        if (theScore > 0)
        {
            PlayGameServices.incrementAchievement(achievementStringsAndroid[6], theScore);
            PlayGameServices.incrementAchievement(achievementStringsAndroid[7], theScore);
            PlayGameServices.incrementAchievement(achievementStringsAndroid[8], theScore);
        }

        #endif
    }

    public void resetAchievementData()
    {
    }

    // Listens to all the GPGManager events. All event listeners MUST be removed before this object is disposed!
    void OnEnable()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.userSignedOutEvent += userSignedOutEvent;

        GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;

        GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;

        GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;

    }


    void OnDisable()
    {
        // Remove all the event handlers
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.userSignedOutEvent -= userSignedOutEvent;

        GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;

        GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;

        GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
    }


    void authenticationSucceededEvent(string param)
    {
        Debug.Log("authenticationSucceededEvent: " + param);
    }


    void authenticationFailedEvent(string error)
    {
        Debug.Log("authenticationFailedEvent: " + error);
    }


    void userSignedOutEvent()
    {
        Debug.Log("userSignedOutEvent");
    }

    // Custom Achievements

    void unlockAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }


    void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }


    void incrementAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }


    void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    // Leaderboard Scores

    void submitScoreFailedEvent(string leaderboardId, string error)
    {
        Debug.Log("submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }


    void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
    {

        Debug.Log("submitScoreSucceededEvent");
        Utils.logObject(scoreReport);
    }





}
