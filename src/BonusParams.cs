using ZENLALIA;

/// <summary>
/// A bonus reward together with what it was awarded for; shown as a brief notification.
/// </summary>
public class BonusParams : ValleRia.Events.IQueuedBriefNotificationInfo
{
	private Bonus m_reward;
	private BonusType m_type;

	public BonusParams(Bonus _reward, BonusType _type)
	{
		m_reward = _reward;
		m_type = _type;
	}

	public Bonus Reward
	{
		get { return m_reward; }
	}

	public BonusType Type
	{
		get { return m_type; }
	}
}
