/// <summary>
/// Creates a DefaultTitleLabelProvider for each requested resource ID and adds no other logic.
/// </summary>
public class DefaultTitleLabelProviderFactory : ITitleLabelProviderFactory
{
	public DefaultTitleLabelProviderFactory()
	{}

	public ITitleLabelProvider Create(string _resourceID)
	{
		return new DefaultTitleLabelProvider(_resourceID); 
	}
}
