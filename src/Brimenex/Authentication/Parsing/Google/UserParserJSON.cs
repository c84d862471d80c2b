/*
 * Loads the string as JSON and fills a new LocalUser; a result that is not a JSON object casts to
 * null and gives an empty user.
 */
using TinyJSON;
using ValleRia.Logging;
using ValleRia.Social;

namespace Brimenex.Authentication.Parsing.Google
{
	public class UserParserJSON : ILocalUserParser
	{
		public LocalUser CreateUser(string _serializedData)
		{
			LocalUser user = new LocalUser ();

			var json = TinyJSON.JSON.Load(_serializedData) as ProxyObject;
			
			UserBasicParserJSON.ParseBasic(json, user);
			
			return user;
		}
	}
}
