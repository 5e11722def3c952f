/*
 * Keeps a text showing RewardManager's reward, set in Awake and again on each update event; on
 * destroy the handler is removed only if the manager still exists.
 */
using OBREVAN;
using UnityEngine;
using UnityEngine.UI;

namespace OBREVAN.Game.UI
{
    public class UIRewardLabel : MonoBehaviour
    {
        public Text text;

        void Awake()
        {
            RewardManager.instance.OnRewardUpdated += instance_OnRewardUpdated;
            UpdateText();
        }

        void OnDestroy()
        {
            if (RewardManager.instance)
                RewardManager.instance.OnRewardUpdated -= instance_OnRewardUpdated;
        }

        void instance_OnRewardUpdated(int reward)
        {
            UpdateText();
        }

        void UpdateText()
        {
            text.text = RewardManager.instance.reward.ToString();
        }
    }
}
