namespace OBREVAN
{
    using UnityEngine;

    /// <summary>
    /// Kept across scenes: the player's money, kept in PlayerPrefs.
    /// </summary>
    public class MoneyManager : MonoBehaviour
    {
        static MoneyManager _instance;

        const string MoneyKey = "Money";

        public delegate void moneyEvent(int money);

        public event moneyEvent OnMoneyUpdated;

        public int money
        {
            get
            {
                return PlayerPrefs.GetInt(MoneyKey, 0);
            }
        }

        public static MoneyManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<MoneyManager>();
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

        public void AddMoney(int count)
        {
            PlayerPrefs.SetInt(MoneyKey, money + count);
            if (OnMoneyUpdated != null) OnMoneyUpdated(money);
        }
    }
}
