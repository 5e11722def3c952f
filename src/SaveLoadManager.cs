namespace OBREVAN
{
    using UnityEngine;

    /// <summary>
    /// Keeps each gun's saved data in PlayerPrefs. A gun never saved is the pistol active, any other
    /// inactive, at rank 0 with no bullets.
    /// </summary>
    public class SaveLoadManager
    {
        static SaveLoadManager _instance;

        public static SaveLoadManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SaveLoadManager();
                }

                return _instance;
            }
        }

        public GunDataPrefs LoadGunData(GunType gunType)
        {
            string key = "Gun" + gunType;
            return new GunDataPrefs(PlayerPrefs.GetInt(key + "Active", gunType == GunType.Pistol ? 1 : 0) == 1,
                PlayerPrefs.GetInt(key + "Rank", 0), PlayerPrefs.GetInt(key + "Bullets", 0));
        }

        public void SaveGunData(GunDataPrefs gunData, GunType gunType)
        {
            string key = "Gun" + gunType;
            PlayerPrefs.SetInt(key + "Active", gunData.active ? 1 : 0);
            PlayerPrefs.SetInt(key + "Rank", gunData.rank);
            PlayerPrefs.SetInt(key + "Bullets", gunData.bullets);
        }
    }
}
