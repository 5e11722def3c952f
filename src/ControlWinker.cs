/*
 * Moves the winkie transform onto the head transform picked by LevelManager's LastLevel index,
 * then parents it there so it follows that head.
 */
using UnityEngine;

namespace OBREVAN {
    public class ControlWinker : MonoBehaviour {
        public Transform[] HeadPosition;
        public Transform WinkiePosition;
        void Start () {
            WinkiePosition.position = HeadPosition[LevelManager.instance.LastLevel].position;
            WinkiePosition.SetParent(HeadPosition[LevelManager.instance.LastLevel]);
        }
    }
}
