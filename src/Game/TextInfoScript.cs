/*
 * A pooled floating "Critical!" label. After being enabled it rises at a random speed for 0.4
 * seconds, fading as it goes, then returns itself to the pool. A player win returns it early.
 */
namespace OBREVAN.Game
{
    using UnityEngine;

    public class TextInfoScript : MonoBehaviour
    {
        [SerializeField]
        private GameObject ThisGameObject;
        [SerializeField]
        private Transform ThisTransform;
        [SerializeField]
        private TextMesh ThisText;

        private float TimeToGo;
        private float speed;

        void Update()
        {
            RunText();
        }

        void Awake()
        {
            GameEvents.instance.OnPlayerWon += DieText;
        }

        void DieText()
        {
            ObjectsPoolScript.instance.SetText(ThisGameObject);
        }

        void RunText()
        {
            if (TimeToGo <= 0f)
            {
                DieText();
            }
            else
            {
                ThisTransform.Translate(Vector2.up * speed * Time.deltaTime);
                // Alpha drops by a fixed step per frame, not per second; at 60 fps the 0.4 seconds
                // take about 24 frames, which removes about 0.1 alpha.
                ThisText.color = new Color(ThisText.color.r, ThisText.color.g, ThisText.color.b, ThisText.color.a - 0.004f);
                TimeToGo -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Speed, lifetime, text and colour are reset on each reuse.
        /// </summary>
        void OnEnable()
        {
            speed = Random.Range(1f, 2f);
            TimeToGo = 0.4f;
            ThisText.text = "Critical!";
            ThisText.color = Color.white;
        }

        public void Init()
        {

        }
    }
}
