public interface IRewardLabelProviderFactory
{
    IRewardLabelProvider Create(string _resourceID);
}
