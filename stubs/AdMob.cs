// Stand-in for the AdMob controller of the Android native plug-in (AndroidAdMobController,
// GoogleMobileAdBanner, GADBannerSize) and its PreviewScreenUtil: an ad service, not rebuilt.
// Banners and interstitials are plain objects whose changes are logged; a destroyed banner no
// longer shows. A load answers Loaded (or FailedLoading) on the next frame, as the plug-in's
// callbacks do; a show of a loaded interstitial raises Opened.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id { get; private set; }
    readonly string unitId;

    internal bool destroyed;

    public GoogleMobileAdBanner(int id, string unitId, TextAnchor anchor)
    {
        this.id = id;
        this.unitId = unitId;
        Debug.Log("[admob] banner " + id + " (" + unitId + ") shown at " + anchor);
    }

    public void Show() { if (!destroyed) Debug.Log("[admob] banner " + id + " (" + unitId + ") shown"); }
    public void Hide() { Debug.Log("[admob] banner " + id + " (" + unitId + ") hidden"); }
}

public class AndroidAdMobController : MonoBehaviour
{
    static AndroidAdMobController _instance;
    readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
    bool loading, loaded, showWhenLoaded;

    /// <summary>
    /// Set by a test: loads fail, as they do with no network or no ad to fill.
    /// </summary>
    public bool failLoads;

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
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner(banners.Count + 1, BannersUunitId, anchor);
        banners[banner.id] = banner;
        return banner;
    }

    public void DestroyBanner(int id)
    {
        banners[id].destroyed = true;
        Debug.Log("[admob] banner " + id + " destroyed");
    }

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
        if (failLoads)
        {
            showWhenLoaded = false;
            Debug.Log("[admob] interstitial (" + InterstisialUnitId + ") failed to load");
            if (OnInterstitialFailedLoading != null) OnInterstitialFailedLoading();
            return;
        }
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
