/*
 * Every frame while enabled, turns a held mouse button or the first touch into a world point and
 * tells the gun controller to shoot there. Winning or losing disables the component, which stops
 * Update.
 */
namespace OBREVAN.Game.PlayerInput
{
    using UnityEngine;

    public class ShotInput : MonoBehaviour
    {
        public Camera camera;

        void Awake()
        {
            GameEvents.instance.OnPlayerLoss += GameEvents_OnPlayerLoss;
            GameEvents.instance.OnPlayerWon += GameEvents_OnPlayerWon;
        }

        void GameEvents_OnPlayerWon()
        {
            this.enabled = false;
        }

        void GameEvents_OnPlayerLoss()
        {
            this.enabled = false;
        }

        void Update()
        {
            Vector3 vector3 = Vector3.zero;

            // The mouse is checked before touch, so a held mouse button takes priority.
            if (Input.GetMouseButton(0))
            {
                vector3 = Input.mousePosition;
            }
            else if (Input.touchCount > 0)
            {
                vector3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
            }
            // Vector3.zero stands for no input this frame.
            if (vector3 != Vector3.zero)
            {
                vector3 = camera.ScreenToWorldPoint(vector3);

                PlayerGunsControl.instance.Shot(new Vector2(vector3.x, vector3.y));
            }
        }
    }
}
