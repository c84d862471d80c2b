namespace ZENLALIA.Wrappers
{
	/// <summary>
	/// The colours of the colour wheel; the value indexes the scene's colour table.
	/// </summary>
	public enum ColorType
	{
		Cream,
		Blue,
		Brown,
		Red,
		Green,
		Orange,
		Yellow,
		Cyan
	}
}
