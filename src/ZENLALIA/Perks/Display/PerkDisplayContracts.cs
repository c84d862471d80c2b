namespace ZENLALIA.Perks.Display
{
	/// <summary>
	/// How an applied perk effect is shown to the player.
	/// </summary>
	public enum NotificationType
	{
		None,
		Header,
		FullScreen
	}

	public interface IPerkNotification
	{
		NotificationType SupportedNotificationType { get; }
	}

	public interface IPerkDisplayFilter
	{
		NotificationType DisplayTypeForPerkEffect(string _perkID, string _effectType);
	}

	public interface IPerkDisplayCoordinator
	{
	}
}
