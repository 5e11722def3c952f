/*
 * A pooled pickup that is launched up and to the left when enabled. It pays its reward when
 * clicked and goes back to the pool when clicked, after 4 to 5 seconds, or when the player wins.
 */
namespace OBREVAN.Game
{
    using UnityEngine;

    public class DonutOnClick : MonoBehaviour
    {
        [SerializeField]
        private Rigidbody2D ThisRigidBody;
        [SerializeField]
        private GameObject ThisGameObject;

        public int reward = 15;

        private float Respawn;


        void Update()
        {
            FlyDonut();
            LiveDonut();
        }

        void FlyDonut()
        {
            // Once the donut is falling at 5 units per second or faster, its body is put to sleep
            // so it stops moving.
            if (ThisRigidBody.velocity.y <= -5)
            {
                ThisRigidBody.Sleep();
            }
        }

        void LiveDonut()
        {
            Respawn -= Time.deltaTime;
            if (Respawn <= 0f)
            {
                DieDonut();
            }
        }

        /// <summary>
        /// Unity calls OnMouseDown only when the object has a collider.
        /// </summary>
        void OnMouseDown()
        {
            RewardManager.instance.AddReward(reward);
            DieDonut();
        }

        void Awake()
        {
            GameEvents.instance.OnPlayerWon += DieDonut;
        }

        void DieDonut()
        {
            ObjectsPoolScript.instance.SetGold(ThisGameObject);
        }

        public void OnEnable()
        {
            // Each reuse gets a new lifetime and the same launch velocity.
            Respawn = Random.Range(4f, 5f);
            ThisRigidBody.WakeUp();
            ThisRigidBody.velocity = new Vector2(-1.7f, 5);
        }
    }
}
