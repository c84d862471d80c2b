/*
 * Produces the availability line for a shop resource: the translated "availability_lbl" message
 * carrying the level at which the resource is auto-rewarded, or null when no such line applies.
 */
using ZENLALIA.Content;
using ValleRia.Application;

public class DefaultAvailabilityLabelProvider : IAvailabilityLabelProvider
{
	private string m_resourceID;

	public DefaultAvailabilityLabelProvider(string _resourceID)
	{
		m_resourceID = _resourceID;
	}

	public string Text
	{
		get
		{
			string availabilityText = GetAvailabilityText(m_resourceID);
			return availabilityText;
		}
	}

	private string GetAvailabilityText(string _resourceID)
	{
		return GetLevelRequirementText(_resourceID);
	}

	private string GetLevelRequirementText(string _resourceID)
	{
		int playerStatsMaxLevel = ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().MaxLevel;
		int requiredLevel = ZENLALIA.ZENLALIALumHelper.Instance.GetAutoRewardLevelForResource(_resourceID);
		
		// A level below 1 means there is no level-based reward, and a feature that is already
		// unlocked needs no hint, so both cases return null.
		if (requiredLevel < 1)
		{
			return null;
		}
		
		if (ZENLALIA.ZENLALIALumHelper.Instance.IsFeatureUnlocked(_resourceID))
		{
			return null;
		}
		
		return string.Format(TextManager.Translate("availability_lbl"), requiredLevel);
	}
}
