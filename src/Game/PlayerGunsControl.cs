namespace OBREVAN.Game
{
    using OBREVAN.Game.Guns;
    using UnityEngine;

    /// <summary>
    /// The player's guns: fires the current one from the shot point and switches between them. The
    /// pistol is chosen at start, and each strike takes a bullet from the current gun's data.
    /// </summary>
    public class PlayerGunsControl : MonoBehaviour
    {
        static PlayerGunsControl _instance;

        public Gun[] guns;
        public Transform shotPoint;

        public GunType currentGunType { get; private set; }
        public Gun currentBaseGun { get; private set; }

        public static PlayerGunsControl instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<PlayerGunsControl>();
                }

                return _instance;
            }
        }

        void Awake()
        {
            GameEvents.instance.OnStrike += GameEvents_OnStrike;
        }

        void Start()
        {
            ChangeGun(GunType.Pistol);
        }

        void GameEvents_OnStrike()
        {
            GunsManager.instance.GetGun(currentGunType).TakeBullets(1);
        }

        public void Shot(Vector2 target)
        {
            currentBaseGun.GunStrike(target, shotPoint.position);
        }

        public void ChangeGun(GunType gunType)
        {
            foreach (Gun gun in guns)
            {
                if (gun.gunType == gunType)
                {
                    currentBaseGun = gun;
                }
            }
            currentGunType = gunType;
            GameEvents.instance.ChangeGun();
        }
    }
}
