/*
 * Wraps Google Mobile Ads for interstitial and rewarded video ads and pays out the rewarded coins.
 * RequestRewarded subscribes to the reward events and loads a video. ShowReward plays the video if
 * it is loaded and stamps the last-reward time in the save data. The reward callback only sets
 * Completed, and Update makes the payout on a later frame: it adds 200 coins to the SaveLoad on
 * MenuCanvas and saves slot 0, or else to the one on Canvas and saves the slot in use, then
 * refreshes the coin display. The object survives scene loads unless its name contains AdTest.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using TMPro;

public class AdmobScript : MonoBehaviour
{
    public System.DateTime LastReShow;
    public InterstitialAd Interstitial;
    public RewardBasedVideoAd RewardVideo;
    public bool IntRequested;
    float TempoEsperaAd;
    public bool Completed;
    public bool ClicouReward;
    void Awake()
    {
        if (!gameObject.name.Contains("AdTest"))
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // If neither canvas exists, Completed stays set and the payout waits until one is found.
        if (Completed)
        {
            if (GameObject.Find("MenuCanvas"))
            {
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin + 200;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().SaveFile(0);
                GameObject.Find("MenuCanvas").transform.Find("Coins").GetComponent<TextMeshProUGUI>().text = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin.ToString();
                Completed = false;
                // Returning here keeps a Canvas in the same scene from being paid a second time.
                // Completed is cleared in each branch, so each reward adds 200 coins once.
                return;
            }
            if (GameObject.Find("Canvas"))
            {
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin = GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin + 200;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureUI();
                Completed = false;
            }
        }
    }

    /// <summary>
    /// Builds a new InterstitialAd on each call and starts loading it. showInterstitialAd depends
    /// on this having run, because Interstitial is null until then.
    /// </summary>
    public void RequestInterstitial()
    {
        IntRequested=true;
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        Interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        Interstitial.LoadAd(request);
    }
    public void showInterstitialAd()
    {
        Interstitial.Show();
    }

    public void RequestRewarded ()
    {
        RewardVideo = RewardBasedVideoAd.Instance;
        // The handlers are attached before the load so the reward event reaches
        // HandleRewardBasedVideoRewarded.
        RewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RewardVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        string appId = "YOUR_REWARDED_AD_UNIT_ID";
        MobileAds.Initialize(appId);
        AdRequest request = new AdRequest.Builder().Build();
        RewardVideo.LoadAd(request, appId);
    }

    public void ShowReward()
    {
        // Does nothing if the video has not finished loading. The last-reward time is saved as
        // soon as the video starts, before the reward arrives, and the coin panel is reopened on
        // whichever canvas exists.
        if (RewardVideo.IsLoaded())
        {
            RewardVideo.Show();
            if (GameObject.Find("Canvas"))
            {
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                GameObject.Find("Canvas").GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
            if (GameObject.Find("MenuCanvas"))
            {
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().SaveFile(0);
                GameObject.Find("MenuCanvas").GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("Começou");
    }
    /// <summary>
    /// Only flags the reward; Update applies the coins and saves.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Completed=true;
        print("Completed");
    }

    /// <summary>
    /// Loads a bottom banner held only in this local variable.
    /// </summary>
    void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        BannerView bottomBanner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bottomBanner.LoadAd(request);
    }
}
