/*
 * Persistent front for the ad system: it keeps the unit IDs set in the inspector for each screen,
 * forwards banner and interstitial requests to adsController, and raises that controller's
 * interstitial callbacks again under its own event names. Awake keeps the first instance. Outside
 * the editor it enables ads, initializes Unity Ads and subscribes to adsController; in the editor
 * it disables ads and turns itself off. Show and load requests are dropped while adsEnabled is
 * false. The last banner's ID and level are remembered, so a change of ads level can destroy that
 * banner or show it again.
 */
using OBREVAN;
using System;
using UnityEngine;

namespace Ads
{
    public class AdsManager : MonoBehaviour
    {
        static AdsManager _instance;

        /// <summary>
        /// Must be assigned in the inspector; adsEnabled and every forwarding method read it
        /// directly.
        /// </summary>
        public AdsController adsController;

        public delegate void adEvent();

        public event adEvent OnInterstitialShow;
        public event adEvent OnInterstitialHide;
        public event adEvent OnInterstitialClick;
        public event adEvent OnInterstitialLoaded;
        public event adEvent OnInterstitialLoadingFailed;

        public event adEvent OnBannerClick;

        /// <summary>
        /// Level and unit ID of the last banner shown through the public ShowSmartBanner; the
        /// private overload shows them again.
        /// </summary>
        int currentSmartBannerLevel;
        string currentSmartBannerId;

        public string unityAdsID;

        /// <summary>
        /// On a read while _instance is null, looks up an AdsManager in the scene and caches it.
        /// </summary>
        public static AdsManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<AdsManager>();
                }

                return _instance;
            }
        }

        public bool adsEnabled
        {
            get
            {
                return adsController.adsEnabled;
            }
        }
        [SerializeField]
        string smartBannerOnMenu = "YOUR_ADMOB_SMART_BANNER_MENU_UNIT_ID";
        [SerializeField]
        string smartBannerOnWon = "YOUR_ADMOB_SMART_BANNER_WON_UNIT_ID";
        [SerializeField]
        string smartBannerOnLost = "YOUR_ADMOB_SMART_BANNER_LOST_UNIT_ID";
        [SerializeField]
        string smartBannerOnPause = "YOUR_ADMOB_SMART_BANNER_PAUSE_UNIT_ID";

        public string SmartBannerOnMenu
        {
            get
            {
                return smartBannerOnMenu;
            }
        }

        public string SmartBannerOnWon
        {
            get
            {
                return smartBannerOnWon;
            }
        }

        public string SmartBannerOnLost
        {
            get
            {
                return smartBannerOnLost;
            }
        }

        public string SmartBannerOnPause
        {
            get
            {
                return smartBannerOnPause;
            }
        }

        [SerializeField]
        string iBannerOnWon = "YOUR_ADMOB_INTERSTITIAL_WON_UNIT_ID";
        [SerializeField]
        string iBannerOnLost = "YOUR_ADMOB_INTERSTITIAL_LOST_UNIT_ID";
        [SerializeField]
        string iBannerOnClose = "YOUR_ADMOB_INTERSTITIAL_CLOSE_UNIT_ID";

        public string IBannerOnWon
        {
            get
            {
                return iBannerOnWon;
            }
        }

        public string IBannerOnLost
        {
            get
            {
                return iBannerOnLost;
            }
        }

        public string IBannerOnClose
        {
            get
            {
                return iBannerOnClose;
            }
        }



        /// <summary>
        /// The controller's left-application callback is reported as a click.
        /// </summary>
        private void adsController_OnInterstitialAppLefted()
        {
            if (OnInterstitialClick != null) OnInterstitialClick();
        }

        private void adsController_OnInterstitialClosed()
        {
            if (OnInterstitialHide != null) OnInterstitialHide();
        }

        private void adsController_OnInterstitialOpened()
        {
            if (OnInterstitialShow != null) OnInterstitialShow();
        }

        private void adsController_OnInterstitialLoaded()
        {
            if (OnInterstitialLoaded != null) OnInterstitialLoaded();
        }

        private void adsController_OnInterstitialLoadingFailed()
        {
            if (OnInterstitialLoadingFailed != null) OnInterstitialLoadingFailed();
        }

        /// <summary>
        /// A negative level turns ads off. Otherwise ads are turned on, and the remembered banner
        /// is destroyed if its level is above the new one, or else shown again. With a banner at
        /// level 2, a new level of 1 destroys it, while 2 or 3 shows it.
        /// </summary>
        void AdsSettings_OnAdsLevelChanged(int adsLevel)
        {
            if (adsLevel < 0)
            {
                DisableAds();
            }
            else
            {
                EnableAds();
                if (currentSmartBannerLevel > adsLevel)
                {
                    HideSmartBanner(true);
                }
                else
                {
                    ShowSmartBanner();
                }

            }
        }

        /// <summary>
        /// Init receives the menu banner and close interstitial IDs; AdsController only initializes
        /// the shared controller once.
        /// </summary>
        public void EnableAds()
        {
            adsController.Init(smartBannerOnMenu, iBannerOnClose);
            adsController.EnableAds();
        }

        public void DisableAds()
        {
            adsController.DisableAds();
        }

        /// <summary>
        /// Reading instance may find this very object; if a different object is already registered,
        /// this copy destroys itself.
        /// </summary>
        void Awake()
        {
            if (instance == null || _instance == this)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
                if (Application.isEditor)
                {
                    DisableAds();
                    enabled = false;
                }
                else
                {
                    EnableAds();
                    // The second argument turns Unity Ads test mode off.
                    UnityEngine.Advertisements.Advertisement.Initialize(unityAdsID, false);
                    adsController.OnInterstitialLoaded += adsController_OnInterstitialLoaded;
                    adsController.OnInterstitialOpened += adsController_OnInterstitialOpened;
                    adsController.OnInterstitialClosed += adsController_OnInterstitialClosed;
                    adsController.OnInterstitialAppLefted += adsController_OnInterstitialAppLefted;
                    adsController.OnInterstitialLoadingFailed += adsController_OnInterstitialLoadingFailed;
                }

            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void ShowInterstitial(string id, int adLevel)
        {
            if (adsEnabled)
            {
                adsController.ShowInterstitial(id);
            }

        }

        public void LoadInterstitial(string id, int adLevel)
        {
            if (adsEnabled)
            {
                adsController.LoadInterstitial(id);
            }

        }

        /// <summary>
        /// Records id and adLevel before forwarding, so a later ads-level change can compare
        /// against this banner and show it again.
        /// </summary>
        public void ShowSmartBanner(string id, int adLevel)
        {
            if (adsEnabled)
            {
                currentSmartBannerId = id;
                currentSmartBannerLevel = adLevel;
                adsController.ShowSmartBanner(id);
            }

        }

        /// <summary>
        /// Does nothing until a banner with a non-empty ID has been shown through the public
        /// overload.
        /// </summary>
        private void ShowSmartBanner()
        {
            if (adsEnabled && !String.IsNullOrEmpty(currentSmartBannerId))
            {
                ShowSmartBanner(currentSmartBannerId, currentSmartBannerLevel);
            }
        }

        public void HideSmartBanner(bool destroy)
        {
            adsController.HideSmartBanner(destroy);
        }

    }
}
