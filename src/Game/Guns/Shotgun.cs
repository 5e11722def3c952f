/*
 * Fires four pellets on each press-began frame, each turned up to 5 degrees off the aim, and costs
 * one round from both clip and reserve. UpTheLvl raises damage, crit and speed in cumulative
 * tiers.
 */
using UnityEngine;

namespace OBREVAN.Game.Guns {
    public class Shotgun : Gun {
        private Vector2 _vectorTouch, _vectorFrom, _addVector, _rotateVector;
        private float _alpha;

        private int HowBullet = 4;

        protected override void Shot(Vector2 FingerTouch, Vector2 FromStrike) {
            base.Shot(FingerTouch, FromStrike);
            if (cooldown <= 0 && nowBullets > 0 && !isReloading) {
                if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                    for (int i = 0; i < HowBullet; i++) {
                        _addVector = (FingerTouch - FromStrike).normalized;
                        _alpha = Random.Range(-5.0f, 5.0f) * Mathf.PI / 180.0f;
                        _rotateVector.x = _addVector.x * Mathf.Cos(_alpha) - _addVector.y * Mathf.Sin(_alpha);
                        _rotateVector.y = _addVector.x * Mathf.Sin(_alpha) + _addVector.y * Mathf.Cos(_alpha);
                        // Each pellet aims one unit along its own rotated direction and starts
                        // 1.5*i/4 units behind the muzzle on that line, giving offsets 0, 0.375,
                        // 0.75 and 1.125 so the pellets spread out in depth.
                        _vectorTouch = _rotateVector + FromStrike;
                        _vectorFrom = FromStrike + ((FromStrike - _vectorTouch).normalized * (1.5f * i / HowBullet));
                        _bullet = ObjectsPoolScript.instance.GetBullet(gunType, _vectorFrom);
                        _bullet.GetComponent<Bullet>().Initialise(_vectorTouch, _vectorFrom, gunType);
                    }
                    nowBullets--;
                    allBullets--;
                    cooldown = gun.cooldown;
                    GameEvents.instance.Strike();
                }
            }
        }

        //Updata Level
        protected override void UpTheLvl(int Level) {
            // The tiers add up: rank 3 gives minDamage +20, maxDamage +35, minCrit +30 and maxCrit
            // +20, and rank 5 or higher gets every tier.
            if (Level >= 1) {
                gun.minDamage += 10;
                gun.maxDamage += 15;
                gun.minCrit += 15;
            }
            if (Level >= 2) {
                gun.maxCrit += 20;
                gun.minDamage += 10;
            }
            if (Level >= 3) {
                gun.maxDamage += 20;
                gun.minCrit += 15;
            }
            if (Level >= 4) {
                gun.maxSpeed += 10f;
                gun.minSpeed += 10f;
                gun.minDamage += 10;
                gun.maxDamage += 15;
            }
            if (Level >= 5) {
                gun.minDamage += 10;
                gun.maxDamage += 15;
                gun.minCrit += 10;
                gun.maxCrit += 15;
            }
        }
    }
}
