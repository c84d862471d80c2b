/*
 * Builds a ServerResponseTokenList from a login response. At most one Token is produced, read from
 * the object under "profile". Missing optional fields fall back to fixed defaults, so the list is
 * never null.
 */
using System.Collections;
using System.Collections.Generic;

using TinyJSON;
using Brimenex.Authentication;
using Brimenex.ThirdParty.TinyJSON;
using ValleRia.Utils.Date;

namespace Brimenex.Servercomm.Json
{
    public class TokenListResponseParser : BasicResponseParser
    {
        #region Constants

        /// <summary>
        /// The same key is used twice: the outer "profile" object must itself contain a "profile"
        /// entry, which supplies the token string.
        /// </summary>
        private const string Profile = "profile";
        private const string Created = "created";
        private const string Transactions = "transactions";
        private const string Iaps = "iaps";
        private const string Devices = "devices";
        private const string DeviceOwner = "device_owner";

        #endregion

        #region Constructor

        public TokenListResponseParser() : base() {  }

        #endregion

        #region Base Parser Override(s)

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            return new ServerResponseTokenList(ParseStatus(_data), ParseTokenList(_data));
        }

        protected IEnumerable<Token> ParseTokenList(ProxyObject _data)
        {
            List<Token> tokens = new List<Token>();

            // Null data gives an empty list rather than null, so callers can always enumerate the
            // result.
            if(_data == null) { return tokens; }

            ProxyObject profile = _data.GetValue(Profile) as ProxyObject;
            // A missing or non-object profile, or one without its inner "profile" value, also
            // yields an empty list.
            if(profile == null || !profile.HasKey(Profile)) { return tokens; }

            // Defaults are used when a key is absent: created falls back to the UNIX epoch, the
            // three counts to 0 and device_owner to false. Present values are cast directly to
            // long, int or bool.
            tokens.Add(new Token((string)profile[Profile],
                                 (profile.HasKey(Created)) ? DateUtils.dateFromUNIXTimestamp((long)profile[Created]) : DateUtils.getUNIXEpoch(),
                                 (profile.HasKey(Transactions)) ? (int)profile[Transactions] : 0,
                                 (profile.HasKey(Iaps)) ? (int)profile[Iaps] : 0,
                                 (profile.HasKey(Devices)) ? (int)profile[Devices] : 0,
                                 (profile.HasKey(DeviceOwner)) ? (bool)profile[DeviceOwner] : false));

            return tokens;
        }

        #endregion
    }
}
