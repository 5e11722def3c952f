/*
 * Passes game events about firing, gun changes and reloading to the player character's Animator as
 * triggers. Start subscribes to four events, and a gun change also writes the new gun type to the
 * Weapon integer.
 */
namespace OBREVAN.Game.Animation
{
    using UnityEngine;

    public class ControlMainPersonAnimation : MonoBehaviour
    {
        [SerializeField]
        private Animator ThisAnimator;

        void Start()
        {
            GameEvents.instance.OnStrike += GameEvents_OnStrike;
            GameEvents.instance.OnChangeGun += GameEvents_OnChangeGun;
            GameEvents.instance.OnStartRecharge += GameEvents_OnStartRecharge;
            GameEvents.instance.OnStopRecharge += GameEvents_OnStopRecharge;
        }

        void GameEvents_OnStrike()
        {
            SetStrike();
        }

        void GameEvents_OnStopRecharge()
        {
            StopRecharge();
        }

        void GameEvents_OnStartRecharge()
        {
            StartRecharge();
        }

        void GameEvents_OnChangeGun()
        {
            SetNewWeap(PlayerGunsControl.instance.currentGunType);
        }

        void SetStrike()
        {
            ThisAnimator.SetTrigger("Strike");
        }

        void StartRecharge()
        {
            ThisAnimator.SetTrigger("StartRecharge");
        }

        void StopRecharge()
        {
            ThisAnimator.SetTrigger("StopRecharge");
        }

        void SetNewWeap(GunType gunType)
        {
            // Weapon is set before the ChangeWeapon trigger so that transitions see the new value,
            // using the enum's underlying number.
            ThisAnimator.SetInteger("Weapon", (int)gunType);
            ThisAnimator.SetTrigger("ChangeWeapon");
        }
    }
}
