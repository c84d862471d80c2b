/*
 * Bundles a rule execution's outcome with the transaction parameters, the resulting user state, a
 * diff state and metrics. Success and Directives read through Result.
 */
using Brimenex.State;
using Brimenex.GameMetrics;
using Brimenex.Commands;

namespace Brimenex.Transactions {
    public class TransactionResults 
    {
        public RuleExecutionResult Result;
        public TransactionParams TransactionParams;
        public UserState UserState;
        public BasicState DiffState;
		public MetricsContainer Metrics;

        /// <summary>
        /// Passes new empty user state, diff state and metrics to the full constructor, so none of
        /// those three is null on this path.
        /// </summary>
        public TransactionResults(RuleExecutionResult _result, TransactionParams _params) : this(_result,_params,new UserState(),new BasicState(),new MetricsContainer()) { /* EMPTY */ }
        public TransactionResults(RuleExecutionResult _result, TransactionParams _params, UserState _userState, BasicState _diffUserState,MetricsContainer _metrics)
        {
            Result = _result;
            TransactionParams = _params;
            UserState = _userState;
            DiffState = _diffUserState;
			Metrics = _metrics;
        }
		
		/// <summary>
		/// Reads Result on each access, so it follows any later assignment to Result.
		/// </summary>
		public bool Success => Result.success;
		public RuleExecutionResult.AdditionalDirective Directives => Result.directives;

        /// <summary>
        /// Interpolating Success reads Result.
        /// </summary>
        public override string ToString() => $"[TransactionResults: Success={Success}, Params={TransactionParams}]";
    }
}
