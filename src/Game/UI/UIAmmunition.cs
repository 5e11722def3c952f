/*
 * Shows one gun type's clip as a row of images, with loaded rounds at full brightness and spent
 * ones at half. Only the instance whose gunType matches the current gun reacts. A gun change shows
 * the matching row and hides the others, and each shot redraws it. Between the start and the stop
 * of a reload it redraws every frame, so refills appear as they happen.
 */
namespace OBREVAN.Game.UI
{
    using OBREVAN.Game.Guns;

    using UnityEngine;
    using UnityEngine.UI;

    public class UIAmmunition : MonoBehaviour
    {
        public GunType gunType;

        public GameObject ammoGO;

        protected Image[] ammoImages;

        protected int lastAmmo;

        private bool reloading;

        void Awake()
        {
            // Passing true also finds images that are inactive, so they are collected even while
            // ammoGO is hidden.
            ammoImages = ammoGO.GetComponentsInChildren<Image>(true);


            GameEvents.instance.OnChangeGun += GameEvents_OnChangeGun;
            GameEvents.instance.OnStrike += GameEvents_OnStrike;
            GameEvents.instance.OnStartRecharge += GameEvents_OnStartRecharge;
            GameEvents.instance.OnStopRecharge += GameEvents_OnStopRecharge;
        }

        void GameEvents_OnStopRecharge()
        {
            if (gunType == PlayerGunsControl.instance.currentGunType)
            {
                reloading = false;
            }
        }

        void GameEvents_OnStartRecharge()
        {
            if (gunType == PlayerGunsControl.instance.currentGunType)
            {
                reloading = true;
            }
        }

        void Update()
        {
            if (reloading)
            {
                UpdateAmmoImages();
            }
        }

        void GameEvents_OnStrike()
        {
            if (gunType == PlayerGunsControl.instance.currentGunType)
            {
                UpdateAmmoImages();
            }
        }

        void GameEvents_OnChangeGun()
        {
            if (gunType == PlayerGunsControl.instance.currentGunType)
            {
                ammoGO.SetActive(true);
                UpdateAmmoImages();
            }
            else
            {
                ammoGO.SetActive(false);
            }
        }

        void SetAmmoActive(float value)
        {

            for (int i = 0                                      ; i < ammoImages.Length; i++)
            {
                ammoImages[i].color = new Color(value, value, value, 1);
            }
        }

        /// <summary>
        /// Recolours images from index from up to but not including to, setting r, g and b to value
        /// and alpha to 1.
        /// </summary>
        void SetAmmoActive(float value, int from, int to)
        {

            for (int i = from                                 ; i < to; i++)
            {
                ammoImages[i].color = new Color(value, value, value, 1);
            }
        }

        void UpdateAmmoImages()
        {
            Gun currentGunObject = PlayerGunsControl.instance.currentBaseGun;
            // With a 6-round clip and 4 rounds left, images 0 to 3 are full and images 4 and 5 are
            // half; the clip size must not exceed the number of images.
            SetAmmoActive(1, 0, currentGunObject.nowBullets);
            SetAmmoActive(0.5f, currentGunObject.nowBullets, currentGunObject.clipBullets);
        }
    }
}
