namespace OBREVAN.Game
{
    using UnityEngine;

    /// <summary>
    /// The reward earned in the level being played.
    /// </summary>
    public class RewardManager : MonoBehaviour
    {
        static RewardManager _instance;

        public delegate void rewardEvent(int reward);

        public event rewardEvent OnRewardUpdated;

        public int reward { get; private set; }

        public static RewardManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<RewardManager>();
                }

                return _instance;
            }
        }

        public void AddReward(int count)
        {
            reward += count;
            if (OnRewardUpdated != null) OnRewardUpdated(reward);
        }
    }
}
