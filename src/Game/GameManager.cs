namespace OBREVAN.Game
{
    using Ads;
    using UnityEngine;

    /// <summary>
    /// Runs one level: the level is won when every zombie announced by the spawners has died and
    /// lost when the home falls; pause stops time.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        static GameManager _instance;

        public float gameTime { get; private set; }
        public bool gameEnded { get; private set; }
        public bool gamePaused { get; private set; }

        int allZombies;
        int diedZombies;

        public static GameManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Spawners call this from their own Awake, which may come before this one's.
        /// </summary>
        public void AddAllZombies(int count)
        {
            allZombies += count;
        }

        void Awake()
        {
            GameEvents.instance.OnDieZombie += GameEvents_OnDieZombie;
        }

        void Start()
        {
            Time.timeScale = 1;
            AdsManager.instance.HideSmartBanner(false);
            GameEvents.instance.StartGame();
        }

        void Update()
        {
            gameTime += Time.deltaTime;
        }

        /// <summary>
        /// Leaving the scene, paused or not, leaves time running.
        /// </summary>
        void OnDestroy()
        {
            Time.timeScale = 1;
        }

        /// <summary>
        /// The level's reward goes into the money and the next level opens.
        /// </summary>
        void GameEvents_OnDieZombie()
        {
            diedZombies++;
            if (diedZombies >= allZombies && !gameEnded)
            {
                gameEnded = true;
                MoneyManager.instance.AddMoney(RewardManager.instance.reward);
                LevelManager.instance.OpenNextLevel();
                AdsManager.instance.ShowSmartBanner(AdsManager.instance.SmartBannerOnWon, 0);
                AdsManager.instance.ShowInterstitial(AdsManager.instance.IBannerOnWon, 0);
                GameEvents.instance.PlayerWon();
            }
        }

        public void WhenPlayerDie()
        {
            if (!gameEnded)
            {
                gameEnded = true;
                AdsManager.instance.ShowSmartBanner(AdsManager.instance.SmartBannerOnLost, 0);
                AdsManager.instance.ShowInterstitial(AdsManager.instance.IBannerOnLost, 0);
                GameEvents.instance.PlayerLoss();
            }
        }

        public void PauseGame()
        {
            gamePaused = true;
            Time.timeScale = 0;
            AdsManager.instance.ShowSmartBanner(AdsManager.instance.SmartBannerOnPause, 0);
            GameEvents.instance.PauseGame();
        }

        public void ResumeGame()
        {
            gamePaused = false;
            Time.timeScale = 1;
            AdsManager.instance.HideSmartBanner(false);
            GameEvents.instance.ResumeGame();
        }
    }
}
