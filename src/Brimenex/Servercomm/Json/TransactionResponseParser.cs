/*
 * Parses a transaction result into the status, the transaction id, the full user state and a
 * per-resource diff. The full state is read by the injected UserStateResponseParser from the same
 * data, while ParseDiffState reads the "diff_state" object into a BasicState.
 */
using TinyJSON;
using Brimenex.State;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class TransactionResponseParser : BasicResponseParser
    {
        private const string TransactionKey = "transaction_id";
        private const string TransactionGameState = "game_state";
        private const string TransactionDiffState = "diff_state";

        /// <summary>
        /// Used only for its ParseUserState method, which looks under "game_state" of the same
        /// data.
        /// </summary>
        private UserStateResponseParser m_userStateParser;

        public TransactionResponseParser(UserStateResponseParser _userStateParser) : base()
        {
            m_userStateParser = _userStateParser;
        }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            UserState userState = m_userStateParser.ParseUserState(_data);
            // A missing or non-object "diff_state" passes null, which gives a null diff.
            BasicState diffState = ParseDiffState((_data != null && _data.HasKey(TransactionDiffState)) ? _data[TransactionDiffState] as ProxyObject : null);

            // The id must be present and non-null; otherwise the response gets an empty string
            // instead.
            bool hasTransactionKey = (_data != null && _data.HasKey(TransactionKey) && _data[TransactionKey] != null);

            return new ServerResponseTransaction(ParseStatus(_data), (hasTransactionKey) ? _data[TransactionKey].ToString() : string.Empty, userState, diffState);
        }

        public BasicState ParseDiffState(ProxyObject _data)
        {
            if(_data == null) { return null; }
            BasicState bs = new BasicState();

            foreach(var entry in _data)
            {
                // Each key is a resource name and its value is cast to int as that resource's
                // count, for example {"gold":5} sets gold to 5.
                bs.SetResourceCount(entry.Key, (int)entry.Value);
            }

            return bs;
        }
    }
}
