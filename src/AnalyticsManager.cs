using UnityEngine;
using OBREVAN.Game;

namespace OBREVAN {
    public class AnalyticsManager : MonoBehaviour {

        Analytics _analytics;
        Analytics analytics {
            get {
                if (_analytics == null) {
                    _analytics = Analytics.Instance;
                }
                return _analytics;
            }
        }

        LevelManager _levelManager;
        LevelManager levelManager {
            get {
                if (_levelManager == null) {
                    _levelManager = LevelManager.instance;
                }
                return _levelManager;
            }
        }

        /// <summary>
        /// Kept across scenes so that each level load is reported to analytics.
        /// </summary>
        void Awake() {
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Subscribes again on every scene load; this only works if GameEvents is a new instance in
        /// each scene.
        /// </summary>
        void OnLevelWasLoaded() {
            Analytics.gua.sendAppScreenHit(Application.loadedLevelName);

            if (GameEvents.instance) {
                GameEvents.instance.OnPlayerLoss += GameEvents_OnPlayerLoss;
                GameEvents.instance.OnPlayerWon += GameEvents_OnPlayerWon;
            }
        }

        private void GameEvents_OnPlayerWon() {
            // The level number is sent as the event label, with -1 as the value.
            Analytics.gua.sendEventHit("Game", "Player Won", LevelManager.instance.NowLevel.ToString(), -1);
        }

        private void GameEvents_OnPlayerLoss() {
            Analytics.gua.sendEventHit("Game", "Player Loss", LevelManager.instance.NowLevel.ToString(), -1);
        }
    }
}
