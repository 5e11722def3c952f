/*
 * Base class for buttons. Awake takes the Button on the same object if none is assigned and sends
 * its clicks to an overridable OnClick, which does nothing here.
 */
namespace OBREVAN.Game.UI
{

    using UnityEngine;
    using UnityEngine.UI;

    public class UIButton : MonoBehaviour
    {
        [SerializeField]
        protected Button button;

        protected virtual void Awake()
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }

            // Without a Button no listener is added, so clicks never reach OnClick.
            if (button)
            {
                button.onClick.AddListener(OnClick);
            }
        }


        protected virtual void OnClick()
        {
        }
    }
}
