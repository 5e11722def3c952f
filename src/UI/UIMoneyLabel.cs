/*
 * Keeps a text showing MoneyManager's money followed by a dollar sign, set in Awake and on each
 * update event; on destroy the handler is removed only while the manager still exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBREVAN.UI
{
    public class UIMoneyLabel : MonoBehaviour
    {
        public Text MoneyText;

        void Awake()
        {
            MoneyManager.instance.OnMoneyUpdated += MoneyManager_OnMoneyUpdated;
            UpdateText();
        }

        void OnDestroy()
        {
            if (MoneyManager.instance)
            {
                MoneyManager.instance.OnMoneyUpdated -= MoneyManager_OnMoneyUpdated;
            }
        }

        void MoneyManager_OnMoneyUpdated(int money)
        {
            UpdateText();
        }

        void UpdateText()
        {
            // For 250 money the text reads 250$.
            MoneyText.text = MoneyManager.instance.money.ToString()+"$";
        }
    }
}
