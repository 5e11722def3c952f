namespace OBREVAN.Game
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Pools the scene's bullets (by gun type), zombies (by zombie type), donuts and critical texts.
    /// A get reuses a pooled object or instantiates the prefab, then places and activates it; a set
    /// deactivates the object and keeps it once, even when it is set twice.
    /// </summary>
    public class ObjectsPoolScript : MonoBehaviour
    {
        static ObjectsPoolScript _instance;

        public GameObject[] bulletPrefabs;
        public GameObject[] zombiePrefabs;
        public GameObject donutPrefab;
        public GameObject textPrefab;

        Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

        public static ObjectsPoolScript instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ObjectsPoolScript>();
                }

                return _instance;
            }
        }

        public GameObject GetBullet(GunType gunType, Vector3 position)
        {
            return Get(bulletPrefabs[(int)gunType], position);
        }

        public void SetBullet(GameObject bullet, GunType gunType)
        {
            Set(bulletPrefabs[(int)gunType], bullet);
        }

        public GameObject GetAI(int zombieType, Vector3 position)
        {
            return Get(zombiePrefabs[zombieType], position);
        }

        public void SetZombie(GameObject zombie, int zombieType)
        {
            Set(zombiePrefabs[zombieType], zombie);
        }

        public GameObject GetDonut(Vector3 position)
        {
            return Get(donutPrefab, position);
        }

        public void SetGold(GameObject donut)
        {
            Set(donutPrefab, donut);
        }

        public GameObject GetText(Vector3 position)
        {
            return Get(textPrefab, position);
        }

        public void SetText(GameObject text)
        {
            Set(textPrefab, text);
        }

        List<GameObject> Pool(GameObject prefab)
        {
            if (!pools.ContainsKey(prefab))
            {
                pools[prefab] = new List<GameObject>();
            }
            return pools[prefab];
        }

        GameObject Get(GameObject prefab, Vector3 position)
        {
            List<GameObject> pool = Pool(prefab);
            GameObject go;
            if (pool.Count > 0)
            {
                go = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                go = Instantiate(prefab);
            }
            go.transform.position = position;
            go.SetActive(true);
            return go;
        }

        void Set(GameObject prefab, GameObject go)
        {
            go.SetActive(false);
            List<GameObject> pool = Pool(prefab);
            if (!pool.Contains(go))
            {
                pool.Add(go);
            }
        }
    }
}
