/*
 * Copies profile fields from a parsed JSON object onto a LocalUser, setting only fields whose keys
 * are present, so absent keys keep the user's existing values. A null object leaves the user
 * unchanged, and the gender text goes through UserUtils.ParseGender.
 */
using ValleRia.Social;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Authentication.Parsing.FB
{
	public static class UserBasicParserJSON
	{
		public static void ParseBasic( ProxyObject _json, LocalUser _user )
		{
			if( _json == null )
				return;

			if ( _json.HasKey("first_name") )
				_user.FirstName = _json["first_name"].ToString();

			if ( _json.HasKey("middle_name") )
				_user.MiddleName = _json["middle_name"].ToString();

			if ( _json.HasKey("last_name") )
				_user.LastName = _json["last_name"].ToString();

			if ( _json.HasKey("name") )
				_user.FullName = _json["name"].ToString();

			if (_json.HasKey("name_format") )
				_user.NameFormat = _json["name_format"].ToString();

			if ( _json.HasKey("email") )
				_user.Email = _json["email"].ToString();

			if ( _json.HasKey("gender") )
				_user.Gender = UserUtils.ParseGender(_json["gender"].ToString());
		}
	}
}
