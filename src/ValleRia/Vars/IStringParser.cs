/*
 * Parses a content string into mutable vars.
 */
namespace ValleRia.Vars
{
	public interface IStringParser : IParser
	{
		void ParseIntoVars(string _contentString, IMutableVars _vars);
	}
}
