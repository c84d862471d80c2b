/*
 * Helpers that build success and failure results, and that check whether a user holds enough of
 * each required resource.
 */
namespace Brimenex.Offline.Transactions
{
    using Brimenex.Commands;
    using Brimenex.State;
    using Brimenex.Resources;
    using Brimenex.Transactions;

    public static class RuleUtils
    {
        public static RuleExecutionResult Fail(string _msg)
        {
            return new RuleExecutionResult(false, Brimenex.Servercomm.ServerResponseStatus.FAIL, _msg);
        }

        public static RuleExecutionResult OK(string _msg = "")
        {
            return new RuleExecutionResult(true, Brimenex.Servercomm.ServerResponseStatus.OK, _msg);
        }

        /// <summary>
        /// Checks each required resource in turn and fails at the first shortfall: needing 5 gold
        /// with 3 held gives "Not enough resources. Needed 5 gold but only 3 are available."
        /// Holding exactly the required count passes, and an empty requirement returns OK.
        /// </summary>
        public static RuleExecutionResult HasEnoughResources(IResourceCollection _userResources, ResourceCollection _requiredResources)
        {
            var resourceNames = _requiredResources.GetResourceNames();
            foreach (var resName in resourceNames)
            {
                var info = _requiredResources.GetResource(resName);
                if (info.Count > _userResources.GetResourceCount(resName))
                {
                    string msg = "Not enough resources. " +
                                 "Needed " + info.Count + " " + info.Name + " but " +
                                 "only " + _userResources.GetResourceCount(resName) + " are available.";
                    return Fail(msg);
                }
            }

            return OK();
        }
    }
}
