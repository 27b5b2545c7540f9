using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A reward as a window shows it: its picture and amount.
    /// </summary>
    public interface IRewardViewData
    {
        Sprite RewardSprite { get; }
        int RewardAmount { get; }
    }
}
