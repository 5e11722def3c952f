/*
 * A button that pauses the game and is usable only while play is running. Start and resume enable
 * it, and pause, win and loss disable it.
 */
namespace OBREVAN.Game.UI
{
    using UnityEngine;

    public class PauseButton : UIButton
    {
        private GameManager gameManager;

        /// <summary>
        /// base.Awake must run first so the button is resolved and the click listener attached.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            gameManager = GameManager.instance;
            GameEvents.instance.OnStartGame += GameEvents_OnStartGame;
            GameEvents.instance.OnPlayerWon += GameEvents_OnPlayerWon;
            GameEvents.instance.OnPlayerLoss += GameEvents_OnPlayerLoss;
            GameEvents.instance.OnResumeGame += GameEvents_OnResumeGame;
            GameEvents.instance.OnPauseGame += GameEvents_OnPauseGame;
        }

        void GameEvents_OnStartGame()
        {
            button.interactable = true;
        }

        void GameEvents_OnPlayerWon()
        {
            button.interactable = false;
        }

        void GameEvents_OnPlayerLoss()
        {
            button.interactable = false;
        }

        void GameEvents_OnResumeGame()
        {
            button.interactable = true;
        }

        void GameEvents_OnPauseGame()
        {
            button.interactable = false;
        }

        protected override void OnClick()
        {
            base.OnClick();
            // The GameManager flags are checked as well, because interactable only follows events.
            if (!gameManager.gameEnded && !gameManager.gamePaused)
            {
                gameManager.PauseGame();
            }
        }
    }
}
