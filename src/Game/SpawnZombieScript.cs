/*
 * Spawns one wave of enemies from the pool at random start points, timed by GameManager's game
 * clock. Awake adds the wave's total to GameManager before any spawning. Between StartSeccond and
 * StartSeccond + RangeSeccond it tries to spawn a single enemy each time the wait timer runs out.
 * Once that window ends it spawns all remaining enemies at once and destroys this component.
 */
namespace OBREVAN.Game
{
    using OBREVAN.Game.AI;

    using UnityEngine;

    public class SpawnZombieScript : MonoBehaviour
    {
        private GameManager gameManager;

        public NavPointScript[] StartPoints;
        public int StartSeccond;
        public int RangeSeccond;
        /// <summary>
        /// CountZombie[i] is how many enemies of pool type i are still to spawn; the trickle phase
        /// decrements it.
        /// </summary>
        public int[] CountZombie;
        public float TimeToWaitZombie;

        private float _timeToWait;
        private NavPointScript _navPoint;
        private MoveNavPointScript _moveScript;
        private int Random_I;

        private void Awake()
        {
            gameManager = GameManager.instance;
            int allzombies = 0;
            for(int i = 0; i < CountZombie.Length; i++)
            {
                allzombies += CountZombie[i];
            }
            gameManager.AddAllZombies(allzombies);
        }

        private void Update()
        {
            _timeToWait -= Time.deltaTime;
            if(_timeToWait <= 0)
            {
                // The burst spawns whatever counts remain, then Destroy(this) removes only this
                // component.
                if (gameManager.gameTime >= (StartSeccond + RangeSeccond))
                {
                    for (int i = 0; i < CountZombie.Length; i++)
                    {
                        for (int j = 0; j < CountZombie[i]; j++)
                        {
                            SpawnZombie(i);
                        }
                    }
                    Destroy(this);
                }
                else if (gameManager.gameTime >= StartSeccond)
                {
                    // Rolls 10 to 99 spawn, about 90%; after a roll of 0 to 9 the timer stays at
                    // or below zero, so it rolls again next frame.
                    Random_I = Random.Range(0, 100);
                    if (Random_I >= 10)
                    {
                        Random_I = Random.Range(0, CountZombie.Length);
                        // Types are scanned cyclically from a random start; with 3 types and a
                        // start of 2 it checks 2, 0, 1 and spawns the first one with a count left.
                        for (int i = Random_I; i < Random_I + CountZombie.Length; i++)
                        {
                            if (CountZombie[i % CountZombie.Length] != 0)
                            {
                                SpawnZombie(i % CountZombie.Length);
                                CountZombie[i % CountZombie.Length]--;
                                break;
                            }

                        }
                    }
                }

            }

        }

        public void SpawnZombie(int Type)
        {
            _navPoint = StartPoints[Random.Range(0, StartPoints.Length)];

            _moveScript = ObjectsPoolScript.instance.GetAI(Type, _navPoint.ThisTransform.position).GetComponent<MoveNavPointScript>();
            _moveScript.SetStartNavPoint(_navPoint);
            // Each spawn restarts the wait, so trickle spawns are at least TimeToWaitZombie
            // seconds apart.
            _timeToWait = TimeToWaitZombie;

            GameEvents.instance.SpawnZombie();
        }
    }
}
