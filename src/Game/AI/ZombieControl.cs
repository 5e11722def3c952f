/*
 * Runs one pooled enemy through its life: taking hits, slowing briefly after each hit, attacking
 * the home on a timer once it touches one, and fading out before it goes back to the pool.
 * OnEnable resets all per-life state so a reused object starts fresh. Update switches on IsDieAI
 * between the living timers and the fade countdown. GetDamage receives hits from
 * ZombieDestroyable, and on death it pays a reward, may drop a donut and raises the death event.
 */
namespace OBREVAN.Game.AI
{
    using UnityEngine;

    public class ZombieControl : MonoBehaviour
    {
        [SerializeField]
        private int MoneyForZombie;

        [SerializeField]
        private int ThisHp;
        [SerializeField]
        private int ThisDmg;
        [SerializeField]
        private float TimeToSlow;
        [SerializeField]
        private float TimeToDmgCop;
        [SerializeField]
        private float TimeToFade;

        [SerializeField]
        private Collider2D[] ThisColliders;

        public int zombieType;
        protected float Hp;

        protected bool IsSlow;

        protected bool IsAttackCop;

        public bool IsDieAI;

        private float _timeDmgCop;
        private float _timeSlow;
        private float _timeFade;
        private Animator animator;
        private Transform tform;
        private SpriteRenderer srend;

        private HomeScript homeScript;

        void Awake()
        {
            tform = transform;
            srend = GetComponent<SpriteRenderer>();
            animator = GetComponent<Animator>();
        }


        /// <summary>
        /// Every hit restarts the slow timer, and a critical hit also spawns a floating text at the
        /// enemy's position.
        /// </summary>
        public void GetDamage(float damage, bool critical)
        {
            if (critical)
            {
                ObjectsPoolScript.instance.GetText(tform.position);
            }
            Hp -= damage;
            IsSlow = true;
            _timeSlow = TimeToSlow;

            if (Hp <= 0)
            {
                // Random.value is in 0..1, so about 15% of deaths drop a donut.
                if(Random.value <= 0.15f)
                {
                    ObjectsPoolScript.instance.GetDonut(tform.position);
                }
                DieAI();
                RewardManager.instance.AddReward(MoneyForZombie);
                GameEvents.instance.DieZombie();
            }
        }

        void Update()
        {
            if (!IsDieAI)
            {
                // IsSlow stays true until the timer set by the last hit runs out; other code reads
                // it through IsSlowZombie.
                if (_timeSlow > 0)
                {
                    _timeSlow -= Time.deltaTime;
                }
                else
                {
                    IsSlow = false;
                }

                if (IsAttackCop)
                {
                    // _timeDmgCop is reset to 0 in OnEnable, so the first attack lands on the
                    // first frame after contact, then one every TimeToDmgCop seconds.
                    if(_timeDmgCop <= 0)
                    {
                        animator.SetTrigger("Attack");
                        homeScript.TakeDamage(ThisDmg);
                        _timeDmgCop = TimeToDmgCop;
                    }
                    else
                    {
                        _timeDmgCop -= Time.deltaTime;
                    }
                }
            }
            else
            {
                _timeFade -= Time.deltaTime;
                // The sprite stays opaque until one second of the fade is left, then loses about
                // one unit of alpha per second; with TimeToFade 3 it is solid for 2 seconds and
                // then fades over the last one.
                if (_timeFade < 1)
                {
                    srend.color = new Color(srend.color.r, srend.color.g, srend.color.b, srend.color.a - Time.deltaTime);
                }
                if (_timeFade < 0)
                {
                    // The object is handed back to the pool under its zombieType, and OnEnable on
                    // reuse restores the fade timer and alpha.
                    ObjectsPoolScript.instance.SetZombie(this.gameObject, this.zombieType);
                }
            }

            // Objects lower on screen draw in front: y 1.5 gives order -150, and y -2 gives 200.
            srend.sortingOrder = -(int)(tform.position.y * 100);
        }

        public bool IsSlowZombie()
        {
            return IsSlow;
        }

        private void DieAI()
        {
            IsDieAI = true;
            animator.SetTrigger("Die");
            foreach (Collider2D collider in ThisColliders)
            {
                collider.enabled = false;
            }
        }

        protected virtual void OnEnable()
        {
            foreach (Collider2D collider in ThisColliders)
            {
                collider.enabled = true;
            }
            // Alpha goes back to 1 because the previous fade left it reduced.
            srend.color = new Color(srend.color.r, srend.color.g, srend.color.b, 1f);
            _timeFade = TimeToFade;
            Hp = ThisHp;
            _timeDmgCop = 0;
            _timeSlow = 0;
            IsDieAI = false;
            IsAttackCop = false;
            animator.SetTrigger("Walk");
        }

        /// <summary>
        /// Only a collider that carries a HomeScript starts the attack, and that home is kept for
        /// the damage calls in Update.
        /// </summary>
        void OnTriggerEnter2D(Collider2D collider)
        {
            HomeScript home = collider.GetComponent<HomeScript>();
            if (home)
            {
                IsAttackCop = true;
                homeScript = home;
            }
        }
    }
}
