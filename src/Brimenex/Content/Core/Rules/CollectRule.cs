/*
 * Executes the "collect" transaction rule, which grants a resource's valuable worth without
 * charging anything. Each collected resource must carry the valuable trait and context and must
 * meet its requirements. AllowedToCollect then decides which worth entries the user may receive,
 * and these are added to both the selected and the diff state. AllowedToCollect is public and
 * static and takes the user state and resource manager as arguments, so the same list can be
 * computed outside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using Brimenex.State;
using Brimenex.Offline.Transactions;
using Brimenex.Transactions;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.Core;

namespace Brimenex.Content.Core.Rules
{
    public class CollectRule : AbstractRuleExecutor
    {
        public CollectRule(
            IResourceMgr _resourceMgr,
            IRuntimeEnvMgr _runtimeVars,
            MetricModifyHelper _metricModHelper
        )
        : base(new List<string>() { "collect" }, _resourceMgr, _runtimeVars, _metricModHelper)
        {

        }

        override public RuleExecutionResult ExecuteTransaction(
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState,
            MetricsContainer _metrics
        )
        {
            // Stops at the first resource that fails; resources collected earlier in the list have
            // already changed both states.
            foreach (string currentlyCollectingResource in _params.resourceList)
            {
                RuleExecutionResult executionResult = CollectSingle(currentlyCollectingResource, _params, _selectedState, _diffState, _metrics);
                if (!executionResult.success)
                {
                    return executionResult;
                }
            }

            return OK(string.Empty);
        }

        /**
        * Collects valuable resources.
        **/
        private RuleExecutionResult CollectSingle(
            string _currentlyCollectingResource,
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState,
            MetricsContainer _metrics
        )
        {
            GameResource resToCollect = GetResourceMgr().GetResource(_currentlyCollectingResource);
            if (resToCollect == null)
            {
                return Fail("Invalid (null) resource: " + _currentlyCollectingResource);
            }

            if (!resToCollect.HasTrait(ContextConsts.kTraitValuable))
            {
                return Fail("The valuable trait is missing.");
            }

            // The generic GetContext returns a typed ValuableContext; AllowedToCollect later
            // fetches the same context again through the untyped overload and a cast.
            ValuableContext valuableContext = resToCollect.GetContext<ValuableContext>(ContextConsts.kTraitValuable);

            if (valuableContext == null)
            {
                return Fail("The valuable context is missing.");
            }

            // Requirements are checked but not consumed.
            RuleExecutionResult enoughResources = RuleUtils.HasEnoughResources(_selectedState, valuableContext.Requirements);
            if (!enoughResources.success)
            {
                return enoughResources;
            }

            // Ownership is judged against _selectedState as earlier resources in this same
            // transaction have already changed it.
            IList<ResourceSnip> allowedToCollect = AllowedToCollect(resToCollect, _selectedState, GetResourceMgr());

            // place them in user state
            foreach (ResourceSnip resAllowed in allowedToCollect)
            {
                // An empty list leaves both states untouched, yet the metrics below are still
                // added and OK is returned.
                _selectedState.AddResourceCount(resAllowed.Name, resAllowed.Count);
                _diffState.AddResource(new UserResourceSnip(resAllowed));
            }

            // add metrics
            GetMetricsModificationHelper().ModifyMetrics(
                _metrics,
                new MetricModificationData(
                    MetricModifyAction.ADD,
                    TransactionConsts.GetMetricIDResourceCollected(resToCollect.Name),
                    "1"
                )
            );

            // A shared total goes up once per collected resource, next to the per-resource metric
            // above.
            GetMetricsModificationHelper().ModifyMetrics(
                _metrics,
                new MetricModificationData(
                    MetricModifyAction.ADD,
                    "brimenex_resources_collected_for_free",
                    "1"
                )
            );

            return OK(string.Empty);
        }


        /// <summary>
        /// Returns an empty list for a null resource, a missing valuable trait or a missing
        /// context, so callers get nothing to add rather than an error.
        /// </summary>
        public static IList<ResourceSnip> AllowedToCollect(GameResource _resource, IResourceCollection _userState, IResourceMgr _resourceMgr)
        {
            List<ResourceSnip> allowedToCollect = new List<ResourceSnip>();

            if (_resource == null)
            {
                return allowedToCollect;
            }

            if (!_resource.HasTrait(ContextConsts.kTraitValuable))
            {
                return allowedToCollect;
            }

            AbstractResourceContextInfo valuableContext = _resource.GetContext(ContextConsts.kTraitValuable);

            if (valuableContext == null)
            {
                return allowedToCollect;
            }
            ValuableContext valuable = (ValuableContext)valuableContext;

            ResourceCollection worth = valuable.Worth;

            // This condition definitely warrants some explanation:
            // I want to stop the collection if resource has forceUnique trait, it's not marked as consumable and
            // the user owns it.

            if (worth.HasResource(_resource.Name)
                && _resource.HasTrait(ContextConsts.kTraitForceUnique)
                && !_resource.HasTrait(ContextConsts.kTraitConsumable)
                && _userState.HasResource(_resource.Name))
            {
                // The resource is unique, non-consumable and already owned. We don't want to add this to the user state.
                Brimenex.Core.Luminus.Logger.Notice("Cannot collect a non-consumable resource (" + _resource.Name + ") for which the resource is already owned by the user.");
                // Once all four conditions hold, the whole worth is withheld, not just the
                // resource's own entry.
                return new List<ResourceSnip>();
            }

            // Entries the user does not own are always allowed; owned ones are allowed only when
            // the received resource itself is consumable. With worth {coins:50, badge:1}, both
            // owned, coins consumable and badge not, the result is [coins:50].
            foreach (string resName in worth.GetResourceNames())
            {
                ResourceSnip snip = worth.GetResource(resName);
                // The consumable check below uses the received resource's own traits, looked up by
                // name in the given manager.
                GameResource resourceReceived = _resourceMgr.GetResource(snip.Name);
                if (_userState.HasResource(snip.Name))
                {
                    if (resourceReceived.HasTrait(ContextConsts.kTraitConsumable))
                    {
                        // Consumable resource - can be owned multiple times.
                        allowedToCollect.Add(snip);
                    }
                    else
                    {
                        // nonconsumable - don't add it where it's owned already
                        Brimenex.Core.Luminus.Logger.Info("Cannot collect a non-consumable resource (" + resourceReceived.Name + ") that is already owned by the user.");
                    }
                }
                else
                {
                    allowedToCollect.Add(snip);
                }

            }

            return allowedToCollect;
        }
    }
}
