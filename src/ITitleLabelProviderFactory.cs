public interface ITitleLabelProviderFactory
{
    ITitleLabelProvider Create(string _resourceID);
}
