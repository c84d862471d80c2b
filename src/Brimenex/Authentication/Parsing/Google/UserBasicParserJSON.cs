/*
 * Copies only the name and email of a parsed JSON object onto a LocalUser; missing keys, or a null
 * object, change nothing on the user.
 */
using ValleRia.Social;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Authentication.Parsing.Google
{
	public static class UserBasicParserJSON
	{
		public const string kID = "id";
		public const string kName = "name";
		public const string kEmail = "email";

		public static void ParseBasic(ProxyObject _json, LocalUser _user)
		{
			if (_json == null)
				return;
			
			
			if (_json.HasKey(kName))
				_user.FullName = _json[kName].ToString();
			
			if (_json.HasKey(kEmail))
				_user.Email = _json[kEmail].ToString();
		}
	}
}
