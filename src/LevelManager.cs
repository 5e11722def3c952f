namespace OBREVAN
{
    using Ads;
    using UnityEngine;

    /// <summary>
    /// Kept across scenes: the level being played, the furthest open level and the scene loads.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        static LevelManager _instance;

        const string LastLevelKey = "LastLevel";

        /// <summary>
        /// How many levels the game has; LastLevel stops at the last of them.
        /// </summary>
        public int levelsCount = 1;

        /// <summary>
        /// 1-based number of the level played.
        /// </summary>
        public int NowLevel { get; private set; }

        /// <summary>
        /// 0-based index of the furthest open level, kept in PlayerPrefs.
        /// </summary>
        public int LastLevel
        {
            get
            {
                return Mathf.Min(PlayerPrefs.GetInt(LastLevelKey, 0), levelsCount - 1);
            }
            private set
            {
                PlayerPrefs.SetInt(LastLevelKey, Mathf.Min(value, levelsCount - 1));
            }
        }

        public static LevelManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<LevelManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The first one is kept across scenes; a copy from loading its scene again removes itself.
        /// </summary>
        void Awake()
        {
            if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// A won level opens the one after it; NowLevel is 1-based, so it is that level's index.
        /// </summary>
        public void OpenNextLevel()
        {
            if (NowLevel > LastLevel)
            {
                LastLevel = NowLevel;
            }
        }

        public void LoadGame(int level)
        {
            NowLevel = level;
            Application.LoadLevel("Game");
        }

        public void RestartGame()
        {
            Application.LoadLevel("Game");
        }

        public void LoadMenu()
        {
            AdsManager.instance.ShowSmartBanner(AdsManager.instance.SmartBannerOnMenu, 0);
            Application.LoadLevel("Menu");
        }

        public void LoadShop()
        {
            Application.LoadLevel("Shop");
        }
    }
}
