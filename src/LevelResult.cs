namespace ZENLALIA.Events
{
	/// <summary>
	/// Whether a level was won or lost, for scoring.
	/// </summary>
	public enum LevelResult
	{
		Won,
		Lost
	}
}
