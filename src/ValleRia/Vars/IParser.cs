/*
 * Base parser contract: a source type and a custom source type ID.
 */
namespace ValleRia.Vars
{
	public interface IParser
	{
		ParsingSourceType SourceType { get; }
		string CustomSourceTypeID { get; }
	}
}
