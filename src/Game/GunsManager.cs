namespace OBREVAN.Game
{
    using UnityEngine;

    /// <summary>
    /// The scene's gun data, one GunData per gun type.
    /// </summary>
    public class GunsManager : MonoBehaviour
    {
        static GunsManager _instance;

        public GunData[] guns;

        public static GunsManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GunsManager>();
                }

                return _instance;
            }
        }

        public GunData GetGun(GunType gunType)
        {
            foreach (GunData gun in guns)
            {
                if (gun.gunType == gunType)
                {
                    return gun;
                }
            }
            return null;
        }
    }
}
