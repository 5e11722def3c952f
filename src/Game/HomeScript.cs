/*
 * Holds the home's health and mirrors it on a slider; the health set in the inspector becomes the
 * slider's maximum in Awake.
 */
namespace OBREVAN.Game
{
    using UnityEngine;
    using UnityEngine.UI;

    public class HomeScript : MonoBehaviour
    {
        public Slider hpSlider;

        public int health;

        void Awake()
        {
            hpSlider.minValue = 0;
            hpSlider.maxValue = health;
            UpdateSliderValue();
        }

        void UpdateSliderValue()
        {
            hpSlider.value = health;
        }

        public void TakeDamage(int damage)
        {
            // Once health reaches zero, further hits are ignored, so WhenPlayerDie is called only
            // once.
            if (health > 0)
            {
                // Clamping keeps health at zero or above: 5 health and 8 damage gives 0.
                health = Mathf.Clamp(health - damage, 0, health);

                UpdateSliderValue();

                if (health <= 0)
                {
                    GameManager.instance.WhenPlayerDie();
                }
            }
        }
    }
}
