// Stand-in for the AdMob controller of the Android native plug-in (AndroidAdMobController,
// GoogleMobileAdBanner, GADBannerSize) and its PreviewScreenUtil: an ad service, not rebuilt.
// Banners and interstitials are plain objects whose changes are logged. A load answers Loaded on
// the next frame, as the plug-in's callbacks do; a show of a loaded interstitial raises Opened.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id { get; private set; }
    readonly string unitId;

    public GoogleMobileAdBanner(int id, string unitId, TextAnchor anchor)
    {
        this.id = id;
        this.unitId = unitId;
        Debug.Log("[admob] banner " + id + " (" + unitId + ") shown at " + anchor);
    }

    public void Show() { Debug.Log("[admob] banner " + id + " (" + unitId + ") shown"); }
    public void Hide() { Debug.Log("[admob] banner " + id + " (" + unitId + ") hidden"); }
}

public class AndroidAdMobController : MonoBehaviour
{
    static AndroidAdMobController _instance;
    int bannerCount;
    bool loading, loaded, showWhenLoaded;

    public event Action OnInterstitialLoaded;
    public event Action OnInterstitialOpened;
    public event Action OnInterstitialClosed;
    public event Action OnInterstitialLeftApplication;
    public event Action OnInterstitialFailedLoading;

    public static AndroidAdMobController Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AndroidAdMobController");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AndroidAdMobController>();
            }
            return _instance;
        }
    }

    public bool IsInited { get; private set; }
    public string BannersUunitId { get; private set; }
    public string InterstisialUnitId { get; private set; }

    public void Init(string bannerUnitId, string interstitialUnitId)
    {
        IsInited = true;
        BannersUunitId = bannerUnitId;
        InterstisialUnitId = interstitialUnitId;
        Debug.Log("[admob] initialized");
    }

    public void SetBannersUnitID(string id) { BannersUunitId = id; }
    public void SetInterstisialsUnitID(string id) { InterstisialUnitId = id; }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        return new GoogleMobileAdBanner(++bannerCount, BannersUunitId, anchor);
    }

    public void DestroyBanner(int id) { Debug.Log("[admob] banner " + id + " destroyed"); }

    public void LoadInterstitialAd()
    {
        loading = true;
        Debug.Log("[admob] interstitial (" + InterstisialUnitId + ") loading");
    }

    public void ShowInterstitialAd()
    {
        if (!loaded) return;
        loaded = false;
        Debug.Log("[admob] interstitial (" + InterstisialUnitId + ") shown");
        if (OnInterstitialOpened != null) OnInterstitialOpened();
    }

    /// <summary>
    /// Loads an interstitial and shows it as soon as it has loaded.
    /// </summary>
    public void StartInterstitialAd()
    {
        showWhenLoaded = true;
        LoadInterstitialAd();
    }

    void Update()
    {
        if (!loading) return;
        loading = false;
        loaded = true;
        if (OnInterstitialLoaded != null) OnInterstitialLoaded();
        if (showWhenLoaded)
        {
            showWhenLoaded = false;
            ShowInterstitialAd();
        }
    }
}

public static class PreviewScreenUtil
{
    /// <summary>
    /// The object's rectangle on the screen, in pixels.
    /// </summary>
    public static Rect getObjectBounds(GameObject go) { return Engine.ScreenRect(go); }
}
