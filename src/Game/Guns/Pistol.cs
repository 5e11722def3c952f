/*
 * Single-shot gun whose reserve is set to 9999 and never decremented. Its spread grows with rapid
 * taps and resets 0.3 seconds after the last shot.
 */
using UnityEngine;

namespace OBREVAN.Game.Guns {
    public class Pistol : Gun {
        private float timeToDownSpread, timeToAddSpread = 0.3f, addSpread = 5f;
        private int HowMuchStrike;
        private float spread;

        protected override void Shot(Vector2 FingerTouch, Vector2 FromStrike) {
            base.Shot(FingerTouch, FromStrike);
            // Fires only on the frame a mouse press or first touch begins, so holding the button
            // does not repeat the shot.
            if (cooldown <= 0 && nowBullets > 0 && isReloading == false) {
                if (Input.GetMouseButtonDown(0) || (Input.touchCount >0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                    _bullet = ObjectsPoolScript.instance.GetBullet(gunType, FromStrike);
                    _bullet.GetComponent<Bullet>().Initialise(FingerTouch, FromStrike, gunType, spread);
                    cooldown = gun.cooldown;
                    nowBullets -= 1;
                    // Spread for the next shot is 5 raised to the number of shots so far, capped
                    // at 30, so consecutive shots use 0, 1, 5, 25 and then 30.
                    spread = Mathf.Min(30f, Mathf.Pow(addSpread, HowMuchStrike));
                    timeToDownSpread = timeToAddSpread;
                    HowMuchStrike++;
                    GameEvents.instance.Strike();
                }
            }
        }

        public override void Awake() {
            base.Awake();
            allBullets = 9999;
        }

        public override void Update() {
            base.Update();
            if (timeToDownSpread >= 0) {
                timeToDownSpread -= Time.deltaTime;
            }
            else {
                spread = 0; HowMuchStrike = 0;
            }
        }

        protected override void UpTheLvl(int Level) {

        }
    }
}
