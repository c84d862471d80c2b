/// <summary>
/// Gives a resource's shop title by translating the key "name_" plus the resource ID, so resource X
/// is looked up as "name_X".
/// </summary>
public class DefaultTitleLabelProvider : ITitleLabelProvider
{
	private string m_resourceID;

	public DefaultTitleLabelProvider(string _resourceID)
	{
		m_resourceID = _resourceID;
	}

	public string Text
	{
		get
		{
			string titleText = GetTitleText();
			return titleText;
		}
	}

	private string GetTitleText()
	{
		string titleLangKey = "name_" + m_resourceID;
		string titleText = TextManager.Translate(titleLangKey);
		return titleText;
	}
}
