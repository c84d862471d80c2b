/*
 * Builds a ServerResponseToken from the "user_token" string of a response.
 */
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class TokenResponseParser : BasicResponseParser
    {
        public TokenResponseParser() { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            // Null data gives a null token.
            if(_data == null) { return new ServerResponseToken(ParseStatus(_data), null); }

            // Data without the key gives an empty string instead of null.
            string token = string.Empty;
            if(_data.HasKey("user_token"))
            {
                token = (string)_data.GetValue("user_token");
            }

            return new ServerResponseToken(ParseStatus(_data), token);
        }
    }
}
