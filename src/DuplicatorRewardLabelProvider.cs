/// <summary>
/// Reuses the plain text reward label for the resource ID but sets its token flag on every read, so
/// duplicator rewards are always shown as token labels.
/// </summary>
public class DuplicatorRewardLabelProvider : IRewardLabelProvider
{
	private IRewardLabelProvider m_textRewardLabelProvider;

	public DuplicatorRewardLabelProvider(string _resourceID)
	{
		m_textRewardLabelProvider = new TextRewardLabelProvider(_resourceID);
	}

	public ShopLabelData RewardLabel
	{
		get
		{
			ShopLabelData rewardLabelData = m_textRewardLabelProvider.RewardLabel;
			rewardLabelData.IsTokenLabel = true;
			return rewardLabelData;
		}
	}
}
