/*
 * Where a parser reads from: a string, a stream, a file path or a custom source; ContentString is
 * 0.
 */
namespace ValleRia.Vars
{
	public enum ParsingSourceType
	{
		ContentString,
		ContentStream,
		FilePath,
		Custom
	}
}
