/*
 * Wraps the shared Android ad controller: it manages one bottom-centered smart banner and takes a
 * single interstitial through load, show and close, raising the controller's interstitial
 * callbacks again as its own events. Init must run first, because aac is assigned only there.
 * Nothing is loaded or shown while adsEnabled is false. LoadInterstitial marks a load as running.
 * A ShowInterstitial call made during that load is queued in showIBannerAsap, and
 * OnInterstitialLoad carries it out. OnInterstitialOpen and a failed load both clear that queue.
 */
using System;
using UnityEngine;

namespace Ads
{
    public class AdsController : MonoBehaviour
    {
        public bool adsEnabled { get; private set; }

        private AndroidAdMobController aac;
        /// <summary>
        /// The one banner this class manages; null means none exists, so the next ShowSmartBanner
        /// creates one.
        /// </summary>
        private GoogleMobileAdBanner smartBanner;
        /// <summary>
        /// Set when a show is requested while a load runs; OnInterstitialLoad then shows the ad as
        /// soon as it arrives.
        /// </summary>
        private bool showIBannerAsap = false;
        public bool iBannerIsLoaded { get; private set; }
        public bool iBannerIsLoading { get; private set; }

        public delegate void adEvent();

        public event adEvent OnInterstitialLoaded;
        public event adEvent OnInterstitialOpened;
        public event adEvent OnInterstitialClosed;
        public event adEvent OnInterstitialAppLefted;
        public event adEvent OnInterstitialLoadingFailed;


        /// <summary>
        /// Runs on the controller's loaded callback: marks the ad ready, notifies listeners first,
        /// then shows the ad right away if a show was queued.
        /// </summary>
        private void OnInterstitialLoad()
        {
            iBannerIsLoaded = true;
            iBannerIsLoading = false;

            if (OnInterstitialLoaded != null) OnInterstitialLoaded();

            if (showIBannerAsap)
            {
                aac.ShowInterstitialAd();
            }
        }

        /// <summary>
        /// Opening uses up the ad, so both flags and the queued show are cleared; a later show
        /// needs a new load or start.
        /// </summary>
        private void OnInterstitialOpen()
        {
            iBannerIsLoaded = false;
            iBannerIsLoading = false;

            showIBannerAsap = false;
            if (OnInterstitialOpened != null) OnInterstitialOpened();
        }

        private void OnInterstitialClose()
        {
            if (OnInterstitialClosed != null) OnInterstitialClosed();
        }

        private void OnInterstitialLeftApplication()
        {
            if (OnInterstitialAppLefted != null) OnInterstitialAppLefted();
        }

        /// <summary>
        /// A failed load ends the loading and the show queued for it, so the next ShowInterstitial
        /// starts a new load.
        /// </summary>
        private void OnInterstitialLoadingFail()
        {
            iBannerIsLoading = false;
            showIBannerAsap = false;
            if (OnInterstitialLoadingFailed != null) OnInterstitialLoadingFailed();
        }

        public void Init(string smartBannerID, string iBannerID)
        {
            aac = AndroidAdMobController.Instance;

            // Handlers are attached only on the call that initializes the shared controller, so
            // repeated Init calls never attach them twice.
            if (!aac.IsInited)
            {
                aac.Init(smartBannerID, iBannerID);
                aac.OnInterstitialLoaded += OnInterstitialLoad;
                aac.OnInterstitialOpened += OnInterstitialOpen;
                aac.OnInterstitialClosed += OnInterstitialClose;
                aac.OnInterstitialLeftApplication += OnInterstitialLeftApplication;
                aac.OnInterstitialFailedLoading += OnInterstitialLoadingFail;
            }
        }

        public void EnableAds()
        {
            adsEnabled = true;
        }

        /// <summary>
        /// The banner is destroyed here, so a later EnableAds alone does not bring it back;
        /// ShowSmartBanner has to be called again.
        /// </summary>
        public void DisableAds()
        {
            adsEnabled = false;
            if (smartBanner != null)
            {
                aac.DestroyBanner(smartBanner.id);
                smartBanner = null;
            }
        }

        /// <summary>
        /// Three cases: with no banner, point the controller at id if needed and create one; with a
        /// banner under another unit ID, destroy it and recreate it under id; otherwise show the
        /// existing banner again.
        /// </summary>
        public void ShowSmartBanner(string id)
        {
            if (adsEnabled)
            {
                if (smartBanner == null)
                {
                    if (aac.BannersUunitId != id)
                    {
                        aac.SetBannersUnitID(id);
                    }
                    smartBanner = aac.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
                }
                else if (aac.BannersUunitId != id)
                {
                    aac.DestroyBanner(smartBanner.id);
                    aac.SetBannersUnitID(id);
                    smartBanner = aac.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
                }
                else
                {
                    smartBanner.Show();
                }
            }
        }

        /// <summary>
        /// destroy true frees the banner so the next ShowSmartBanner creates a new one; false only
        /// hides it for a later Show.
        /// </summary>
        public void HideSmartBanner(bool destroy)
        {
            if (smartBanner != null)
            {
                if (destroy)
                {
                    aac.DestroyBanner(smartBanner.id);
                    smartBanner = null;
                }
                else
                {
                    smartBanner.Hide();
                }
            }

        }

        public void LoadInterstitial(string id)
        {
            if (adsEnabled)
            {
                if (aac.InterstisialUnitId != id)
                {
                    aac.SetInterstisialsUnitID(id);
                }

                aac.LoadInterstitialAd();

                iBannerIsLoading = true;
            }

        }

        /// <summary>
        /// Shows a ready ad, queues the show if a load is running, or else starts a fresh
        /// interstitial through the controller, which needs a non-empty unit ID.
        /// </summary>
        public void ShowInterstitial()
        {
            if (adsEnabled)
            {
                if (iBannerIsLoaded)
                {
                    aac.ShowInterstitialAd();
                }
                else
                    if (iBannerIsLoading)
                    {
                        showIBannerAsap = true;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(aac.InterstisialUnitId))
                        {
                            aac.StartInterstitialAd();
                        }
                        else
                        {
                            Debug.LogError("iBannerId is null or empty");
                        }
                    }

                // Cleared on every enabled call, so a loaded ad is shown at most once through this
                // method.
                iBannerIsLoaded = false;
            }
        }

        /// <summary>
        /// Sets the unit ID even while ads are disabled, then applies the same checks as the
        /// overload without an argument.
        /// </summary>
        public void ShowInterstitial(string id)
        {
            if (aac.InterstisialUnitId != id)
            {
                aac.SetInterstisialsUnitID(id);
            }

            ShowInterstitial();
        }
    }
}
