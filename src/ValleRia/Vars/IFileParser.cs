/*
 * Parses a file, given by its path, into mutable vars.
 */
namespace ValleRia.Vars
{
	public interface IFileParser : IParser
	{
		void ParseIntoVars(string _filePath, IMutableVars _vars);
	}
}
