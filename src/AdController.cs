/*
 * Runs a single persistent ad manager on the Heyzap SDK with automatic fetching turned off, so it
 * fetches interstitials and rewarded videos itself and retries failed rewarded fetches on a timer.
 * Three counters rise together through increaseGameCounters and are reset one by one. They decide
 * when an interstitial plays and when the video or gift buttons should appear. When a rewarded
 * video completes, it either revives the player or grants coins through SaveController, depending
 * on the flag set when the video was shown. adsDisabled stops interstitials and banners but not
 * rewarded videos.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class AdController : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake. Any later copy destroys itself in Awake, so one object
    /// survives scene loads.
    /// </summary>
    public static AdController instance;

    public string heyzapPublisherID;
    public string heyzapPublisherIDLorranix;
    /// <summary>
    /// Compared with &gt;= against its counter. With 3, shouldDisplayInterstitial turns true after
    /// three increaseGameCounters calls since the last reset. With 0 it is always true, since the
    /// counters only grow or go back to 0.
    /// </summary>
    public int interstitialInterval;
    public int videoRewardInterval;
    public int giftInterval;
    /// <summary>
    /// Coins granted by videoWatchedFully when the video was shown for currency.
    /// </summary>
    public int videoReward = 15;
    public int giftRewardMin = 15;
    public int giftRewardMax = 35;

    public bool interstitialDisplayed;

    public int internalInterstitialCounter;
    public int internalCurrencyCounter;
    public int internalGiftCounter;

    public bool adsDisabled;
    public bool bannerDisplayed;
    /// <summary>
    /// Set by showIncentivizedVideo and cleared by videoWatchedFully. False at completion means the
    /// player is revived instead of paid.
    /// </summary>
    public bool videoForCurrency;

    public bool useLorranixPublisherID;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps a duplicate from marking itself persistent and from starting
            // the SDK a second time.
            return;
        }

        DontDestroyOnLoad(gameObject);
        loadAdSystems();
        launchKetchappBannerAfterDelay(0.25f);
    }

    // Use this for initialization
    void Start()
    {
        internalInterstitialCounter = 0;
        internalCurrencyCounter = 0;
        internalGiftCounter = 0;
    }

    public void loadAdSystems()
    {
        Debug.Log("loading ad systems!");

        //HeyZap
        launchHeyzap();

        Debug.Log("finished loading ad systems!");
    }

    public void launchKetchappBannerAfterDelay(float delay)
    {
        Invoke("launchKetchapp", delay);
    }

    void launchKetchapp()
    {
    }

    public void launchHeyzap()
    {
        if (useLorranixPublisherID)
        {
            // With automatic fetching disabled, no ad is ready until Fetch is called, which is why
            // fetches follow here and in the request methods.
            HeyzapAds.Start(heyzapPublisherIDLorranix, HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
        }
        else
        {
            HeyzapAds.Start(heyzapPublisherID, HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
        }

        if (!adsDisabled)
        {
            HZInterstitialAd.Fetch();
        }

        // The rewarded video is fetched even when adsDisabled is set.
        HZIncentivizedAd.Fetch();


        //Incentivized listener

        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                // The user has watched the entire video and should be given a reward.
                videoWatchedFully();
            }

            if (adState.Equals("hide"))
            {
                // The ad windows are dismissed and the activity is given focus.
            }
            // Both fetch and show failures schedule a refetch after 5 seconds. Because a failed
            // refetch lands here again, retries repeat every 5 seconds until one succeeds.
            if (adState.Equals("fetch_failed"))
            {
                // No ad was available to be fetched.
                Invoke("requestIncentivizedVideo", 5f);
            }
            if (adState.Equals("failed"))
            {
                // the ad failed to show
                Invoke("requestIncentivizedVideo", 5f);
            }

        };

        HZIncentivizedAd.setDisplayListener(listener);

    }



    public void delayedKetchappPopup()
    {
    }

    public void requestInterstitial()
    {
        if (adsDisabled)
        {
            return;
        }

        // Skips the request when an interstitial is already loaded.
        if (HZInterstitialAd.IsAvailable())
        {
            return;
        }
        HZInterstitialAd.Fetch();
    }

    public void requestIncentivizedVideo()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            return;
        }

        HZIncentivizedAd.Fetch();
    }

    public void delayedRequestIncentivizedVideo(float seconds)
    {
        // Invoke finds the method by its name string, so renaming a target method silently stops
        // these delayed calls.
        Invoke("requestIncentivizedVideo", seconds);
    }

    public void increaseGameCounters()
    {
        internalInterstitialCounter = internalInterstitialCounter + 1;
        internalCurrencyCounter = internalCurrencyCounter + 1;
        internalGiftCounter = internalGiftCounter + 1;
    }

    public void showDelayedInterstitial(float seconds)
    {
        Invoke("showInterstitial", seconds);
    }

    public void delayedInterstitialRequest(float seconds)
    {
        Invoke("requestInterstitial", seconds);
    }

    public bool shouldDisplayInterstitial()
    {
        if (internalInterstitialCounter >= interstitialInterval)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool shouldDisplayVideoButton()
    {
        if (internalCurrencyCounter >= videoRewardInterval)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool shouldDisplayFreeGiftButton()
    {
        if (internalGiftCounter >= giftInterval)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void resetInterstitialCounter()
    {
        internalInterstitialCounter = 0;
    }

    public void resetVideoCounter()
    {
        internalCurrencyCounter = 0;
    }

    public void resetGiftCounter()
    {
        internalGiftCounter = 0;
    }

    void showInterstitial()
    {
        if (adsDisabled)
        {
            return;
        }

        // It also needs at least one finished game in SaveController. The counter resets only when
        // the ad is actually shown, so a skipped call keeps the count.
        if ((instance.shouldDisplayInterstitial()) && (SaveController.instance.totalGames > 0))
        {
            resetInterstitialCounter();
            HZInterstitialAd.Show();
        }
    }

    public void showIncentivizedVideo(bool forCurrency = true)
    {
        if (!internetAvailable())
        {
            showAlert("No Connection", "Internet Connection Required", "OK");
            return;
        }

        videoForCurrency = forCurrency;

        HZIncentivizedAd.Show();
        // A new video is requested 2 seconds after showing, so one may be ready next time. The
        // video counter resets now, whether or not the user finishes.
        Invoke("requestIncentivizedVideo", 2f);
        resetVideoCounter();
    }

    public void showBanner()
    {
        if (adsDisabled)
        {
            return;
        }
        HZBannerShowOptions options = new HZBannerShowOptions();

        options.Position = HZBannerShowOptions.POSITION_BOTTOM;

        HZBannerAd.ShowWithOptions(options);
    }

    public void hideBanner()
    {
        HZBannerAd.Hide();
    }

    public void videoWatchedFully()
    {
        // Revive is the default because videoForCurrency is cleared after every completion.
        if (videoForCurrency == false)
        {
            GameManager.instance.Revive();
        }
        else
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.freeGiftSound);
            CanvasManager.instance.videoAdButton.SetActive(false);
            GameManager.instance.coinsGranted.SetActive(true);
            GameManager.instance.coinsGranted.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 1f);
            GameManager.instance.coinsGrantedCurrency.GetComponentInChildren<Text>().text = "" + instance.videoReward;
            GameManager.instance.coinsGranted.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // The coin UI is set up before the state change, and the coins are saved right after
            // it.
            GameManager.instance.SetGameState(GameState.CoinsGranted);
            giveCurrency(instance.videoReward);
        }
        videoForCurrency = false;
        // Both counters restart, so with an interval above 0 an interstitial cannot follow right
        // after a rewarded video.
        resetInterstitialCounter();
        resetVideoCounter();
    }

    public void giveCurrency(int amount, bool disableCurrencyButton = true)
    {
        // The balance is persisted at once, so a grant survives the app closing.
        SaveController.instance.totalCoins = SaveController.instance.totalCoins + amount;
        SaveController.instance.SaveData();
    }




    private void showAlert(string title, string text, string buttonText)
    {

        EtceteraAndroid.showAlert(title, text, buttonText);
    }

    public void showTestSuite()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public bool internetAvailable()
    {
        // Any other reachability value falls through to false.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }

        return false;
    }

    public void removeAllAds()
    {
        // Repeated calls do nothing after the first. The banner is hidden at once, since
        // showBanner only prevents later banners.
        if (adsDisabled)
        {
            return;
        }
        adsDisabled = true;
        HZBannerAd.Hide();
        SaveController.instance.SaveData();
    }

}
