/*
 * Keeps the level-select buttons and the displayed character in step with the energy and level
 * progress held by two singletons. Awake subscribes to the energy-updated event and refreshes
 * once, every later energy change reruns the same refresh, and OnDestroy removes the subscription.
 */
namespace OBREVAN
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ControlPlayButton : MonoBehaviour
    {
        public Button[] levelButtons;
        public GameObject[] characters;

        void Awake()
        {
            TimeEnegryManager.instance.OnEnergyUpdated += TimeEnergyManager_OnEnergyUpdated;
            UpdateLevelButtos();
        }

        void OnDestroy()
        {
            if (TimeEnegryManager.instance)
            {
                TimeEnegryManager.instance.OnEnergyUpdated -= TimeEnergyManager_OnEnergyUpdated;
            }
        }

        void TimeEnergyManager_OnEnergyUpdated()
        {
            UpdateLevelButtos();
        }

        void UpdateLevelButtos()
        {
            // With zero energy every level button is disabled, whatever progress has been reached.
            if (TimeEnegryManager.instance.energy == 0)
            {
                foreach (Button button in levelButtons)
                {
                    button.interactable = false;
                }
            }
            else
            {
                for (int i = 0; i < levelButtons.Length; i++)
                {
                    // Buttons up to and including index LastLevel are playable; for example,
                    // LastLevel 2 enables indices 0 to 2 and disables the rest.
                    if (i > LevelManager.instance.LastLevel)
                    {
                        levelButtons[i].interactable = false;
                    }
                    else
                    {
                        levelButtons[i].interactable = true;
                    }
                }
            }

            foreach (GameObject character in characters)
            {
                character.SetActive(false);
            }

            // Only the character at index LastLevel stays active, so characters needs at least
            // LastLevel + 1 entries.
            characters[LevelManager.instance.LastLevel].SetActive(true);
        }
    }
}
