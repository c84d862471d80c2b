/*
 * Contract for turning a TinyJSON Variant into resource context info, with GetAssociatedTrait
 * naming the trait string a parser reports.
 */
using TinyJSON;

using Brimenex.Resources;

namespace Brimenex.Servercomm.Json {


public interface IContextParser {
	string GetAssociatedTrait();
	AbstractResourceContextInfo ParseContext(Variant _contextObj, string _resourceID = null);
}

} //Brimenex.Servercomm.Json
