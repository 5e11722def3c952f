/*
 * Shows at most one of the pause, win and loss panels in response to game events, and offers scene
 * loads for restarting, the map and the shop. Each handler sets all three panels, so the previous
 * panel is always hidden.
 */
namespace OBREVAN.Game.UI
{
    using UnityEngine;

    public class ControlEndMenu : MonoBehaviour
    {
        public GameObject menuPause;
        public GameObject menuWon;
        public GameObject menuLoss;

        void Start()
        {
            GameEvents.instance.OnPlayerLoss += GameEvents_OnPlayerLoss;
            GameEvents.instance.OnPlayerWon += GameEvents_OnPlayerWon;
            GameEvents.instance.OnPauseGame += GameEvents_OnPauseGame;
            GameEvents.instance.OnResumeGame += GameEvents_OnResumeGame;
        }

        void GameEvents_OnResumeGame()
        {
            menuPause.SetActive(false);
            menuWon.SetActive(false);
            menuLoss.SetActive(false);
        }

        void GameEvents_OnPauseGame()
        {
            menuPause.SetActive(true);
            menuWon.SetActive(false);
            menuLoss.SetActive(false);
        }

        void GameEvents_OnPlayerLoss()
        {
            menuPause.SetActive(false);
            menuWon.SetActive(false);
            menuLoss.SetActive(true);
        }

        void GameEvents_OnPlayerWon()
        {
            menuPause.SetActive(false);
            menuWon.SetActive(true);
            menuLoss.SetActive(false);
        }

        public void Restart()
        {
            // Reloads the current scene by index through the legacy Application.LoadLevel API.
            Application.LoadLevel(Application.loadedLevel);
        }

        public void ToMap()
        {
            // Scenes loaded by name must be listed in the build settings.
            Application.LoadLevel("Map");
        }

        public void ToShop()
        {
            Application.LoadLevel("Shop");
        }
    }
}
