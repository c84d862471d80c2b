/*
 * Builds a ServerResponseToken for a token switch, using the string under "user_token".
 */
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class TokenSwitchParser : BasicResponseParser
    {
        private const string UserToken = "user_token";

        public TokenSwitchParser() { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            return new ServerResponseToken(ParseStatus(_data), ParseToken(_data));
        }

        protected string ParseToken(ProxyObject _data)
        {
            // Both a null object and a missing key give a null token, unlike TokenResponseParser,
            // which returns an empty string for a missing key.
            if(_data == null) { return null; }
            if(!_data.HasKey(UserToken)) { return null; }
            return _data.GetValue(UserToken).ToString();
        }
    }
}
