/*
 * Keeps player progress and settings in memory and persists them through PreviewLabs PlayerPrefs,
 * from one object that survives scene loads and is reached through the static instance. Awake
 * registers that object, loads stored values once, then sets dataChecked, which SaveData requires
 * before writing. The review and ad flags are read and written on ReviewController and
 * AdController instances, so both must exist whenever loading, saving or clearing runs.
 */
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using UnityEngine;

public class SaveController : MonoBehaviour
{
    bool dataLoaded;
    public bool dataChecked = false;
    public bool adsDisabled = false;
    public bool reviewMade = false;
    public bool soundEnabled = true;
    /// <summary>
    /// The flag is stored under this exact text, so changing it leaves values saved under the old
    /// key unread.
    /// </summary>
    public const string reviewKey = "review 1.0";

    public int highscore = 0;
    public int totalCoins = 0;
    public int totalGames = 0;
    public int totalScore = 0;
    public GameTheme selectedTheme;

    public static SaveController instance = null;

    void Awake() {

        // The first instance claims the static slot; a later, different one destroys its own game
        // object.
        if(instance == null) {
            instance = this;
        }
        else if(instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        if(!dataLoaded) {
            LoadData();
        }
        // Loaded data check
        dataChecked = true;
    }

    void LoadData() {

        // if  no data
        if(!PlayerPrefs.HasKey("savedData")) {
            SaveDefaultValues();
            return;
        }

        // Each key is read only when present, so a missing key keeps the field's current value.
        if(PlayerPrefs.HasKey("totalCoins")) {
            totalCoins = PlayerPrefs.GetInt("totalCoins");
        }
        if(PlayerPrefs.HasKey("totalGames")) {
            totalGames = PlayerPrefs.GetInt("totalGames");
        }
        if(PlayerPrefs.HasKey("totalScore")) {
            totalScore = PlayerPrefs.GetInt("totalScore");
        }
        if(PlayerPrefs.HasKey(reviewKey)) {
            ReviewController.instance.reviewMade = PlayerPrefs.GetBool(reviewKey);
        }
        if(PlayerPrefs.HasKey("soundEnabled")) {
            soundEnabled = PlayerPrefs.GetBool("soundEnabled");
        }
        if(PlayerPrefs.HasKey("adsDisabled")) {
            AdController.instance.adsDisabled = PlayerPrefs.GetBool("adsDisabled");
        }
        if(PlayerPrefs.HasKey("highscore")) {
            highscore = PlayerPrefs.GetInt("highscore");
        }
        if(PlayerPrefs.HasKey("selectedTheme")) {
            // The theme is stored as the enum's integer and cast back here.
            selectedTheme = (GameTheme)PlayerPrefs.GetInt("selectedTheme");
        }

        dataLoaded = true;
    }

    void SaveDefaultValues() {
        soundEnabled = true;
        adsDisabled = false;
        reviewMade = false;
        totalCoins = 0;
        totalGames = 0;
        totalScore = 0;
        highscore = 0;
        selectedTheme = GameTheme.Default;
        dataLoaded = true;
    }

    void OnApplicationQuit() {
            SaveData();
    }

    void OnApplicationPause(bool pauseStatus) {
        // Saving happens when the app pauses, not when it resumes.
        if(pauseStatus) {
            SaveData();
        }
    }

    public void SaveData() {
        // prevent early save
        if(!dataChecked) {
            return;
        }

        PlayerPrefs.SetBool("soundEnabled", soundEnabled);
        PlayerPrefs.SetBool("adsDisabled", AdController.instance.adsDisabled);
        PlayerPrefs.SetBool(reviewKey, ReviewController.instance.reviewMade);
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("totalGames", totalGames);
        PlayerPrefs.SetInt("totalScore", totalScore);
        PlayerPrefs.SetInt("highscore", highscore);
        PlayerPrefs.SetInt("selectedTheme", (int)selectedTheme);
        PlayerPrefs.SetBool("savedData", true);

        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Unlock flags use keys chosen by the caller, and LoadUnlock reads them back.
    /// </summary>
    public void SaveUnlock(bool unlockValue, string typeKey) {
        PlayerPrefs.SetBool(typeKey, unlockValue);
    }

    public bool LoadUnlock(string typeKey) {
        return PlayerPrefs.GetBool(typeKey);
    }

    public void ClearData() {
        // This removes every stored key, including the savedData marker and unlock flags; the
        // reset values are not stored until SaveData runs.
        PlayerPrefs.DeleteAll();

        totalCoins = 0;
        totalGames = 0;
        totalScore = 0;
        highscore = 0;
        soundEnabled = true;
        AdController.instance.adsDisabled = false;
        ReviewController.instance.reviewMade = false;
        selectedTheme = GameTheme.Default;
    }

}
