namespace ZENLALIA
{
	/// <summary>
	/// What a bonus was awarded for.
	/// </summary>
	public enum BonusType
	{
		FullStar,
		Custom,
		Insane,
		SessionStreak,
		SessionFlawless,
		SessionPerk,
		TimePerk,
		MovesPerk
	}
}
