/*
 * Keeps one object alive across scenes. It reports each loaded level as a screen hit, and when the
 * new scene has a GameEvents it reports win and loss events with the current level number. Copies
 * created when the scene is loaded again destroy themselves in Awake.
 */
using UnityEngine;
using OBREVAN.Game;

namespace OBREVAN {
    public class AnalyticsManager : MonoBehaviour {

        Analytics _analytics;
        /// <summary>
        /// Cached the first time it is read.
        /// </summary>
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

        static AnalyticsManager instance;

        /// <summary>
        /// The first one is kept across scenes so that each level load is reported to analytics;
        /// a copy from loading its scene again removes itself.
        /// </summary>
        void Awake() {
            if (instance != null) {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        void OnLevelWasLoaded() {
            // Only the kept instance reports, so a duplicate never sends a second hit.
            if (instance != this) return;
            Analytics.gua.sendAppScreenHit(Application.loadedLevelName);

            // The handlers attach to the GameEvents of the newly loaded scene; a scene without one
            // sends only the screen hit.
            if (GameEvents.instance) {
                GameEvents.instance.OnPlayerLoss += GameEvents_OnPlayerLoss;
                GameEvents.instance.OnPlayerWon += GameEvents_OnPlayerWon;
            }
        }

        private void GameEvents_OnPlayerWon() {
            Analytics.gua.sendEventHit("Game", "Player Won", LevelManager.instance.NowLevel.ToString(), -1);
        }

        private void GameEvents_OnPlayerLoss() {
            Analytics.gua.sendEventHit("Game", "Player Loss", LevelManager.instance.NowLevel.ToString(), -1);
        }
    }
}
