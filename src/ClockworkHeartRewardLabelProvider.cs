/// <summary>
/// Builds the shop reward label for a minigame unlock. It takes the text label for the fixed key
/// "ClockworkHeart", not for the resource ID, and marks it as not a token label. It then inserts a
/// line break before the first double quote and fills the {0} placeholder with the minigame name
/// looked up by resource ID; for example, Unlock "{0}" becomes Unlock, a new line, then "Name".
/// </summary>
public class ClockworkHeartRewardLabelProvider : IRewardLabelProvider
{
    private string m_resourceID;
    private IRewardLabelProvider m_textRewardLabelProvider;
    
    public ClockworkHeartRewardLabelProvider(string _resourceID)
    {
        m_resourceID = _resourceID;
        m_textRewardLabelProvider = new TextRewardLabelProvider("ClockworkHeart");
    }
    
    public ShopLabelData RewardLabel
    {
        get
        {
            ShopLabelData _rewardLabelData = m_textRewardLabelProvider.RewardLabel;
            _rewardLabelData.IsTokenLabel = false;
            
            _rewardLabelData.Text = FormatRewardText(m_resourceID, _rewardLabelData.Text);
            
            return _rewardLabelData;
        }
    }

    private string FormatRewardText(string _gameId, string _rewardText)
    {
        int index = _rewardText.IndexOf("\"");
        _rewardText = _rewardText.Substring(0, index) + "\n" + _rewardText.Substring(index, _rewardText.Length - index);
        
        string gameName = MinigameInfo.GetName(_gameId);
        return string.Format(_rewardText, gameName);
    }
}
