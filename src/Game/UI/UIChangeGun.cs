/*
 * Button for one gun type. It shows that gun's bullet count and an active or inactive background,
 * and game events for gun changes and strikes update both. Pressing it switches to its gun only
 * after a stop-recharge event and before the next start-recharge event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBREVAN.Game.UI
{
    public class UIChangeGun : MonoBehaviour
    {
        public GunType gunType;
        public Text ammoText;
        
        public GameObject background_Inactive;
        public GameObject background_Active;

        GunData gun;

        /// <summary>
        /// Starts false, so ChangeGun does nothing until the first OnStopRecharge.
        /// </summary>
        bool canChacngeGun;

        /// <summary>
        /// GunsManager and GameEvents must already exist when this Awake runs; the gun's data is
        /// looked up only here.
        /// </summary>
        void Awake()
        {
            gun = GunsManager.instance.GetGun(gunType);
            GameEvents.instance.OnChangeGun += new GameEvents.gameEvent(GameEvents_OnChangeGun);
            GameEvents.instance.OnStrike += new GameEvents.gameEvent(GameEvents_OnStrike);
            GameEvents.instance.OnStartRecharge += new GameEvents.gameEvent(GameEvents_OnStartRecharge);
            GameEvents.instance.OnStopRecharge += new GameEvents.gameEvent(GameEvents_OnStopRecharge);
        }

        void GameEvents_OnStopRecharge()
        {
            canChacngeGun = true;
        }

        void GameEvents_OnStartRecharge()
        {
            canChacngeGun = false;
        }

        void GameEvents_OnStrike()
        {
            UpdateAmmo();
        }

        /// <summary>
        /// A gun change can alter which gun is current, so the ammo text and the background are
        /// both redrawn.
        /// </summary>
        void GameEvents_OnChangeGun()
        {
            UpdateAmmo();
            UpdateBackground();
        }

        void UpdateAmmo()
        {
            if (ammoText != null)
            {
                ammoText.text = gun.bullets.ToString();
            }
        }

        void UpdateBackground()
        {
            if (gunType == PlayerGunsControl.instance.currentGunType)
            {
                background_Inactive.SetActive(false);
                background_Active.SetActive(true);
            }
            else
            {
                background_Inactive.SetActive(true);
                background_Active.SetActive(false);
            }
        }
        public void ChangeGun()
        {
            if (canChacngeGun)
            {
                PlayerGunsControl.instance.ChangeGun(gunType);
            }
        }
    }
}
