namespace OBREVAN.Game
{
    using UnityEngine;

    /// <summary>
    /// The game scene's events; each is raised by the method of the same name without "On".
    /// </summary>
    public class GameEvents : MonoBehaviour
    {
        static GameEvents _instance;

        public delegate void gameEvent();

        public event gameEvent OnStartGame;
        public event gameEvent OnPauseGame;
        public event gameEvent OnResumeGame;
        public event gameEvent OnPlayerWon;
        public event gameEvent OnPlayerLoss;
        public event gameEvent OnStrike;
        public event gameEvent OnChangeGun;
        public event gameEvent OnStartRecharge;
        public event gameEvent OnStopRecharge;
        public event gameEvent OnSpawnZombie;
        public event gameEvent OnDieZombie;

        /// <summary>
        /// Found lazily by a scene search; null in a scene that has none.
        /// </summary>
        public static GameEvents instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameEvents>();
                }

                return _instance;
            }
        }

        public void StartGame()
        {
            if (OnStartGame != null) OnStartGame();
        }

        public void PauseGame()
        {
            if (OnPauseGame != null) OnPauseGame();
        }

        public void ResumeGame()
        {
            if (OnResumeGame != null) OnResumeGame();
        }

        public void PlayerWon()
        {
            if (OnPlayerWon != null) OnPlayerWon();
        }

        public void PlayerLoss()
        {
            if (OnPlayerLoss != null) OnPlayerLoss();
        }

        public void Strike()
        {
            if (OnStrike != null) OnStrike();
        }

        public void ChangeGun()
        {
            if (OnChangeGun != null) OnChangeGun();
        }

        public void StartRecharge()
        {
            if (OnStartRecharge != null) OnStartRecharge();
        }

        public void StopRecharge()
        {
            if (OnStopRecharge != null) OnStopRecharge();
        }

        public void SpawnZombie()
        {
            if (OnSpawnZombie != null) OnSpawnZombie();
        }

        public void DieZombie()
        {
            if (OnDieZombie != null) OnDieZombie();
        }
    }
}
