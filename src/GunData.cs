/*
 * Holds a gun's stats set in the inspector, plus its saved rank and bullet count. Awake loads
 * these from SaveLoadManager into a GunDataPrefs copy, which rank and bullets read. AddRank and
 * AddBullets write that copy back to storage, while TakeBullets changes only the copy in memory.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBREVAN
{
    public class GunData : MonoBehaviour
    {
        public Sprite sprite;
        public GunType gunType;

        /// <summary>
        /// Before Awake this is the default struct, so rank and bullets read 0.
        /// </summary>
        GunDataPrefs gunData;

        public int rank
        {
            get
            {
                return gunData.rank;
            }
        }

        public int bullets
        {
            get
            {
                return gunData.bullets;
            }
        }

        public int ammo;
        public float cooldown;
        public float spread;
        public float minSpeed;
        public float maxSpeed;
        public int minDamage;
        public int maxDamage;
        public int minCrit;
        public int maxCrit;
        public float reloadTime;
        public int minLevel;
        public int maxRank = 5;

        void Awake()
        {
            gunData = SaveLoadManager.instance.LoadGunData(gunType);
        }

        /// <summary>
        /// The rank stops at maxRank; the data is saved even when the rank does not change.
        /// </summary>
        public void AddRank()
        {
            if (gunData.rank < maxRank)
            {
                gunData.rank++;
            }
            SaveGunData();
        }

        public void AddBullets()
        {
            // Adds the amount in ammo: with 10 bullets and ammo 5, the saved count becomes 15.
            gunData.bullets += ammo;
            SaveGunData();
        }

        /// <summary>
        /// Removes one bullet per call and never goes below zero; pistols never lose bullets.
        /// </summary>
        public void TakeBullets(int count)
        {
            if (gunType == GunType.Pistol) return;

            if (gunData.bullets > 0)
            {
                gunData.bullets--;
            }

        }

        void SaveGunData()
        {
            SaveLoadManager.instance.SaveGunData(gunData, gunType);
        }


    }

    /// <summary>
    /// Saved record for a gun: whether it is active, its rank and its bullets.
    /// </summary>
    public struct GunDataPrefs
    {
        public bool active;
        public int rank;
        public int bullets;

        public GunDataPrefs(bool Active, int Rank, int Bullets)
        {
            active = Active;
            rank = Rank;
            bullets = Bullets;
        }
    }
}
