/*
 * Scene singleton that exposes the latest frame and fixed-step delta times and a frames-per-second
 * count, measured about once per second. The instance getter finds one in the scene or creates a
 * new object carrying this component.
 */
using UnityEngine;

namespace OBREVAN.Game
{
    public class DynamicSettings : MonoBehaviour
    {
        public float dTime;
        public float fdTime;

        static DynamicSettings _instance;
        public static DynamicSettings instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<DynamicSettings>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("DynamicSettings");
                        _instance = go.AddComponent<DynamicSettings>();
                    }
                }

                return _instance;
            }
        }

        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
                isEditor = Application.isEditor;

            }
            else
            {
                // Only the duplicate component is removed; its GameObject stays.
                Destroy(this);
            }
        }

        public bool isEditor;

        int _fps;
        public int fps
        {
            get
            {
                return _fps;
            }
        }



        int frames;
        float currentTime;

        void Start()
        {
            currentTime = Time.time;
        }

        void Update()
        {
            dTime = Time.deltaTime;
            CalcFPS();
        }

        void FixedUpdate()
        {
            fdTime = Time.fixedDeltaTime;
        }

        /// <summary>
        /// Counts frames until Time.time passes the last mark by more than one second, then stores
        /// the count in fps and restarts the count. If 60 frames pass in that time, fps becomes 60.
        /// Before the first second passes, fps reads 0.
        /// </summary>
        void CalcFPS()
        {
            frames++;
            if (Time.time > currentTime + 1)
            {
                currentTime = Time.time;
                _fps = frames;
                frames = 0;
            }
        }

    }
}
