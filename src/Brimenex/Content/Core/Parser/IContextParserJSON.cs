/*
 * Contract that parses a resource's context object for the trait it reports.
 */
using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
	public interface IContextParserJSON
	{
		string getAssociatedTrait();

		AbstractResourceContextInfo parseContext(object _context, string _resourceID);
	}
}
