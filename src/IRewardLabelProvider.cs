/// <summary>
/// Gives the reward label that a shop item shows.
/// </summary>
public interface IRewardLabelProvider
{
    ShopLabelData RewardLabel { get; }
}
