/*
 * Walks a zombie through a graph of NavPointScript nodes during physics steps. SetStartNavPoint
 * picks a successor of the given node and enables movement. FixedUpdate steps toward a random
 * target around the current node and, once within 0.5 units, picks the next node. It stops at a
 * node with no successors, and movement pauses while ZombieControl reports the zombie dead.
 */
using UnityEngine;

namespace OBREVAN.Game.AI {
    public class MoveNavPointScript : MonoBehaviour {

        private const float DistanceToChangePoint = 0.5f;

        private Transform tform;

        public float Speed;
        public ZombieControl zombieControl;

        private Vector2 _pointToGo;
        private NavPointScript navPoint = null;

        private bool _canGo = false;

        private void Awake() {
            tform = transform;
        }

        /// <summary>
        /// Pooled or re-enabled walkers stay still until SetStartNavPoint is called again.
        /// </summary>
        private void OnEnable() {
            _canGo = false;
        }

        private void FixedUpdate() {
            if (_canGo && !zombieControl.IsDieAI) {

                if (Vector2.Distance(new Vector2(tform.position.x, tform.position.y), _pointToGo) < DistanceToChangePoint) {
                    if (navPoint.IsThisLastPoint()) {
                        _canGo = false;
                    }
                    else {
                        SetNextNavPoint();
                    }
                }
                else {
                    // Steps at Speed units per second toward the target, at half speed while
                    // IsSlowZombie is true.
                    tform.Translate((new Vector3(_pointToGo.x, _pointToGo.y, 0) - tform.position).normalized * Speed * (zombieControl.IsSlowZombie() ? 0.5f : 1.0f) * Time.fixedDeltaTime);
                }
            }
        }

        /// <summary>
        /// The given node is never a target itself, because movement begins at one of its
        /// successors.
        /// </summary>
        public void SetStartNavPoint(NavPointScript Navpoint) {
            navPoint = Navpoint;
            SetNextNavPoint();
            _canGo = true;
        }

        private void SetNextNavPoint() {
            navPoint = navPoint.GenerateNextPoint();
            _pointToGo = navPoint.GeneratePositionPoint();
            // The final node is aimed at exactly, rather than at a random spot around it.
            if (navPoint.IsThisLastPoint()) {
                _pointToGo = navPoint.ThisTransform.position;
            }
        }


    }
}
