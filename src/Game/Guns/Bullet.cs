/*
 * Drives one pooled projectile. Initialise sets its heading, rolls damage and speed from the gun's
 * GunData, and starts movement. FixedUpdate moves it in world space until a trigger hit, which
 * damages any ZombieDestroyable and shows the explosion sprite for 0.2 seconds before the bullet
 * goes back to the pool. A bullet is also returned after 5 seconds of life or when the player
 * wins, and OnEnable resets this state each time the pool reuses it.
 */
using UnityEngine;
using OBREVAN.Game.AI;

namespace OBREVAN.Game.Guns {
    public class Bullet : MonoBehaviour {
        private Transform tform;
        [SerializeField] private SpriteRenderer explodeSpriteRenderer = null;
        [SerializeField] private SpriteRenderer spriteRenderer = null;
        private DynamicSettings ds;
        public GunType gunType;
        private Vector3 whereGo, _rotateWhereGo, translation;
        private bool _canGo = false;
        private float _alpha;
        private float speed;
        private int damage, critDamage;
        private bool IsDie = false;
        private float TimeToDie = 0.0f;
        private float timeAlive = 5f;

        void OnTriggerEnter2D(Collider2D collider) {
            if (!IsDie) {
                ZombieDestroyable zombieDestroyable = collider.GetComponent<ZombieDestroyable>();
                if (zombieDestroyable) {
                    zombieDestroyable.GetDamage(damage, critDamage);
                }
                Explode();
            }

        }

        void Awake() {
            tform = GetComponent<Transform>();
            ds = DynamicSettings.instance;
            GameEvents.instance.OnPlayerWon += DieBullet;
        }

        void OnEnable() {
            spriteRenderer.enabled = true;
            explodeSpriteRenderer.enabled = false;
            IsDie = false;
            TimeToDie = 0.2f;
            timeAlive = 5.0f;
            // The bullet stays in place until Initialise supplies a direction.
            _canGo = false;
        }

        private void Explode() {
            IsDie = true;
            explodeSpriteRenderer.enabled = true;
            spriteRenderer.enabled = false;
        }

        public void DieBullet() {
            ObjectsPoolScript.instance.SetBullet(gameObject, gunType);
        }

        void FixedUpdate() {

            if (!IsDie) {
                if (_canGo) {
                    tform.Translate(translation * ds.fdTime, Space.World);
                }
            }
            else {
                if (TimeToDie <= 0) {
                    DieBullet();
                }
                else
                    TimeToDie -= ds.fdTime;
            }
            // The 5-second life keeps counting after an explosion, so whichever timer ends first
            // returns the bullet.
            if (timeAlive < 0)
                DieBullet();
            else
                timeAlive -= ds.fdTime;


        }

        public void Initialise(Vector2 FingerTouch, Vector2 FromBulletsGo, GunType gType, float addSpread = 0) {
            gunType = gType;
            GunData _Gun = GunsManager.instance.GetGun(gunType);
            // The range is [-spread/4, spread] degrees, where spread is the gun's plus addSpread,
            // converted to radians, so deviation leans one way: spread 20 gives -5 to 20 degrees.
            _alpha = Mathf.PI * (Random.Range(-(_Gun.spread + addSpread) / 4f, _Gun.spread + addSpread)) / 180.0f;
            _rotateWhereGo = (FingerTouch - FromBulletsGo).normalized;
            // Rotates the unit aim direction counterclockwise by _alpha using the 2D rotation
            // matrix.
            whereGo.x = _rotateWhereGo.x * Mathf.Cos(_alpha) - _rotateWhereGo.y * Mathf.Sin(_alpha);
            whereGo.y = _rotateWhereGo.x * Mathf.Sin(_alpha) + _rotateWhereGo.y * Mathf.Cos(_alpha);
            whereGo.z = 0;
            // Turns the sprite to face its heading. The unsigned angle from +x gets a minus sign
            // when the heading lies within 90 degrees of straight down, so heading (0,-1) gives a
            // z rotation of -90.
            tform.rotation = Quaternion.Euler(new Vector3(0, 0, (Vector2.Angle(-Vector2.up, whereGo) <= 90 ? -1 : 1) * Vector2.Angle(whereGo, Vector2.right)));
            // Integer Random.Range excludes its maximum unless both bounds are equal, so damage
            // and crit stay below maxDamage and maxCrit, while the float speed can reach maxSpeed.
            damage = Random.Range(_Gun.minDamage, _Gun.maxDamage);
            critDamage = Random.Range(_Gun.minCrit, _Gun.maxCrit);
            speed = Random.Range(_Gun.minSpeed, _Gun.maxSpeed);
            translation = speed * whereGo;
            _canGo = true;
        }
    }
}
