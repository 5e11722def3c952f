/*
 * Creates the level prefab for NowLevel, which counts from 1 so level 1 uses levels[0], and hands
 * the start nav points to each SpawnZombieScript on the clone's root object.
 */
using UnityEngine;
using OBREVAN.Game.AI;

namespace OBREVAN.Game {
    public class ControlLoadGame : MonoBehaviour {
        public NavPointScript[] startNavPoints;
        public GameObject[] levels;

        void Awake() {
            GameObject Clone = (GameObject)Instantiate(levels[LevelManager.instance.NowLevel - 1]); 
            foreach(var spz in Clone.GetComponents<SpawnZombieScript>())
                spz.StartPoints = startNavPoints;
        }
    }
}
