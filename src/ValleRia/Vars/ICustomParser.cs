/*
 * Parses from an arbitrary object source into mutable vars.
 */
namespace ValleRia.Vars
{
	public interface ICustomParser : IParser
	{
		void ParseIntoVars(object _contentSource, IMutableVars _vars);
	}
}
