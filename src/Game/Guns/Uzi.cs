/*
 * Automatic gun: each call past the cooldown fires one bullet with no press-began check, costing
 * one round from clip and reserve. UpTheLvl adds cumulative damage, crit and speed tiers.
 */
using UnityEngine;

namespace OBREVAN.Game.Guns {
public class Uzi : Gun {
    protected override void Shot(Vector2 FingerTouch, Vector2 FromStrike) {
            base.Shot(FingerTouch, FromStrike);
            if (cooldown <= 0 && nowBullets > 0 && isReloading == false) {
                _bullet = ObjectsPoolScript.instance.GetBullet(gunType, FromStrike);
                _bullet.GetComponent<Bullet>().Initialise(FingerTouch, FromStrike, gunType);
                nowBullets -= 1;
                cooldown = gun.cooldown;
                allBullets--;
                GameEvents.instance.Strike();
            }
        }
    protected override void UpTheLvl(int Level) {
        // Rank 2 totals minDamage +25, maxDamage +10, minCrit +25, minSpeed +5 and maxSpeed +10.
        if (Level >= 1) {
            gun.minDamage += 10;
            gun.maxDamage += 10;
        }
        if (Level >= 2) {
            gun.minCrit += 25;
            gun.minDamage += 15;
            gun.minSpeed += 5f;
            gun.maxSpeed += 10f;
        }
        if (Level >= 3) {
            gun.minDamage += 20;
            gun.maxDamage += 20;
            gun.minCrit += 30;
        }
        if (Level >= 4) {
            gun.minDamage += 25;
            gun.maxCrit += 10;
        }
        if (Level >= 5) {
            gun.minDamage += 10;
            gun.maxDamage += 15;
            gun.minCrit += 15;
            gun.maxCrit += 20;
        }
    }
}
}
