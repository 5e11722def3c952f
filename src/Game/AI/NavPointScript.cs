/*
 * Marks a waypoint on a zombie route. A walker picks one of its successors at random and aims at a
 * random spot within 3 units of it, and a node with no successors ends the route.
 */
using UnityEngine;

namespace OBREVAN.Game.AI {
    public class NavPointScript : MonoBehaviour {
        private const float Radius = 3f;
        public Transform ThisTransform;
        public NavPointScript[] NextNavPoints;

        public NavPointScript GenerateNextPoint() {
            return NextNavPoints[Random.Range(0, NextNavPoints.Length)];
        }

        public Vector2 GeneratePositionPoint() {
            return (Random.insideUnitCircle * Radius) + new Vector2(ThisTransform.position.x, ThisTransform.position.y);
        }

        public bool IsThisLastPoint() {
            if (NextNavPoints.Length == 0)
                return true;
            return false;
        }
    }
}
