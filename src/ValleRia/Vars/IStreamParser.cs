/*
 * Parses a Stream into mutable vars.
 */
using System.IO;

namespace ValleRia.Vars
{
	public interface IStreamParser : IParser
	{
		void ParseIntoVars(Stream _stream, IMutableVars _vars);
	}
}
