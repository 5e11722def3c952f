namespace OBREVAN
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Kept across scenes: the energy that starting a level costs. One point comes back per
    /// secondsPerEnergy of real time, up to maxEnergy; the energy and the time the next point is
    /// counted from are kept in PlayerPrefs, so they survive a restart.
    /// </summary>
    public class TimeEnegryManager : MonoBehaviour
    {
        static TimeEnegryManager _instance;

        const string EnergyKey = "Energy";
        const string EnergyTimeKey = "EnergyTime";

        public int maxEnergy = 5;
        public float secondsPerEnergy = 600;

        public delegate void energyEvent();

        public event energyEvent OnEnergyUpdated;

        public int energy { get; private set; }

        DateTime energyTime;

        public static TimeEnegryManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<TimeEnegryManager>();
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
            energy = PlayerPrefs.GetInt(EnergyKey, maxEnergy);
            energyTime = PlayerPrefs.HasKey(EnergyTimeKey) ? new DateTime(long.Parse(PlayerPrefs.GetString(EnergyTimeKey)), DateTimeKind.Utc) : DateTime.UtcNow;
            RestoreEnergy();
        }

        void Update()
        {
            RestoreEnergy();
        }

        /// <summary>
        /// Adds a point for each whole period since energyTime, stopping at the maximum.
        /// </summary>
        void RestoreEnergy()
        {
            TimeSpan period = TimeSpan.FromSeconds(secondsPerEnergy);
            bool restored = false;
            while (energy < maxEnergy && DateTime.UtcNow - energyTime >= period)
            {
                energy++;
                energyTime += period;
                restored = true;
            }

            if (restored)
            {
                SaveEnergy();
            }
        }

        /// <summary>
        /// Spending from the maximum starts the clock for the next point.
        /// </summary>
        public void SpendEnergy()
        {
            if (energy >= maxEnergy)
            {
                energyTime = DateTime.UtcNow;
            }
            energy--;
            SaveEnergy();
        }

        void SaveEnergy()
        {
            PlayerPrefs.SetInt(EnergyKey, energy);
            PlayerPrefs.SetString(EnergyTimeKey, energyTime.Ticks.ToString());
            if (OnEnergyUpdated != null) OnEnergyUpdated();
        }
    }
}
