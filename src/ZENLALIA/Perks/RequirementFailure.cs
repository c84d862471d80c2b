namespace ZENLALIA.Perks
{
	/// <summary>
	/// Why a perk cannot be unlocked now; None when it can.
	/// </summary>
	public enum RequirementFailure
	{
		None,
		Level,
		PerkPoints,
		PerkRequired
	}
}
