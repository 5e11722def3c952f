/*
 * Sits on a hit-box child and turns a shot into damage for the parent ZombieControl, first rolling
 * for a critical and then subtracting a random armor value.
 */
namespace OBREVAN.Game.AI
{
    using UnityEngine;

    public class ZombieDestroyable : MonoBehaviour
    {
        public ZombieControl zombieControl;

        public float critChance;

        /// <summary>
        /// Only armorMax has an initializer, so armorMin is 0 unless it is set in the inspector.
        /// </summary>
        public float armorMin, armorMax = 10f;

        void Awake()
        {
            if (zombieControl == null)
            {
                zombieControl = transform.parent.GetComponent<ZombieControl>();
            }
        }

        public void GetDamage(float damage, float critDamage)
        {
            bool crit = Random.Range(0f, 1f) < critChance;
            float outDam = crit ? critDamage : damage;

            float armor = Random.Range(armorMin, armorMax);
            // Armor lowers the damage but never below 1: critical damage 20 with armor 7 gives 13,
            // and damage 5 with armor 8 gives 1.
            damage = Mathf.Clamp(outDam - armor, 1, outDam);

            zombieControl.GetDamage(damage, crit);
        }
    }
}
