/*
 * Outcome of a rule run: a success flag, a server status, a message and a directive, with an empty
 * message and DIR_NONE unless others are given.
 */
namespace Brimenex.Transactions
{
    using Brimenex.Servercomm;

    public class RuleExecutionResult
    {
        public bool success;
        public ServerResponseStatus status;
        public AdditionalDirective directives;
        public string message;

        public RuleExecutionResult(bool _success, ServerResponseStatus _status,
                                   string _message = "",
                                   AdditionalDirective _directives = AdditionalDirective.DIR_NONE)
        {
            success = _success;
            status = _status;
            message = _message;
            directives = _directives;
        }

        /// <summary>
        /// RuleUtils and RuleExecutionMgr always leave this at DIR_NONE.
        /// </summary>
        public enum AdditionalDirective
        {
            DIR_NONE,
            GAME_METRICS
        }
    }
}
