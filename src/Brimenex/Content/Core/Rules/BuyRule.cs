/*
 * Executes the "buy" transaction rule: for each named resource it checks the buyable trait and
 * context, verifies requirements and cost against the user's state, grants the worth and deducts
 * the cost. Every change goes into both the selected state and the diff state, so the caller gets
 * the new totals as well as the list of changes. Each purchase that passes the checks also adds to
 * two purchase metrics.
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
    public class BuyRule : AbstractRuleExecutor
    {
        public BuyRule(
            IResourceMgr _resourceMgr,
            IRuntimeEnvMgr _runtimeVars,
            MetricModifyHelper _metricModHelper
        )
        : base(new List<string>() { "buy" }, _resourceMgr, _runtimeVars, _metricModHelper)
        {

        }

        /// <summary>
        /// Processes resourceList in order and returns the first failure; purchases made before it
        /// have already changed both collections and are not undone here.
        /// </summary>
        override public RuleExecutionResult ExecuteTransaction(
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState,
            MetricsContainer _metrics
        )
        {
            foreach (string currentlyBuyingResourceName in _params.resourceList)
            {
                RuleExecutionResult executionResult = BuySingle(currentlyBuyingResourceName, _params, _selectedState, _diffState, _metrics);
                if (!executionResult.success)
                {
                    return executionResult;
                }
            }
            return new RuleExecutionResult(true, Brimenex.Servercomm.ServerResponseStatus.OK, string.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE);
        }

        private RuleExecutionResult BuySingle(
            string _currentlyBuyingResourceName,
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState,
            MetricsContainer _metrics
        )
        {
            GameResource resToBuy = GetResourceMgr().GetResource(_currentlyBuyingResourceName);
            if (resToBuy == null)
            {
                return Fail("Invalid (null) resource: " + _currentlyBuyingResourceName);
            }

            if (!resToBuy.HasTrait(ContextConsts.kTraitBuyable))
            {
                return Fail("The buyable trait is missing.");
            }

            AbstractResourceContextInfo buyableContext = resToBuy.GetContext(ContextConsts.kTraitBuyable);
            if (buyableContext == null)
            {
                return Fail("The buyable context is missing.");
            }

            // A context under the buyable trait that is not a BuyableContext would throw
            // InvalidCastException here.
            BuyableContext buyable = (BuyableContext)buyableContext;

            ResourceCollection cost = buyable.Cost;
            // Requirements are only checked, never deducted, and they are checked before cost, so
            // a missing requirement is the failure reported.
            RuleExecutionResult canBuyResult = RuleUtils.HasEnoughResources(_selectedState, buyable.Requirements);
            ValleRia.Logging.Logger.Debug(" Buyable: checking for requirements for " + resToBuy.Name + ": " + buyable.Requirements + " Are met: " + canBuyResult.success + ", " + canBuyResult.message);
            if (!canBuyResult.success)
            {
                return canBuyResult;  // not enough items
            }
            // now checking but will not take if it's needed as worth
            // e.g. for decoration I need a token for food to go to the city,
            // but I don't lose the token: I get it back into my wallet.

            RuleExecutionResult canAffordResult = RuleUtils.HasEnoughResources(_selectedState, cost);
            // Cost is only checked here; it is deducted after the worth has been granted.
            if (!canAffordResult.success)
            {
                return canAffordResult;  // not enough items
            }

            // Counts worth entries that are skipped because the user already owns them and the
            // bought resource is not consumable.
            int noOfNonAdded = 0;
            ResourceCollection worth = buyable.Worth;
            foreach (string resName in worth.GetResourceNames())
            {
                ResourceSnip snip = worth.GetResource(resName);
                if (_selectedState.HasResource(snip.Name))
                {
                    // The consumable check is on the resource being bought, not on the worth
                    // entry, so a consumable purchase adds to every worth entry the user already
                    // owns.
                    if (resToBuy.HasTrait(ContextConsts.kTraitConsumable))
                    {
                        _selectedState.AddResourceCount(snip.Name, snip.Count);
                        _diffState.AddResource(new UserResourceSnip(snip));
                    }
                    else
                    {
                        noOfNonAdded++;

                        Brimenex.Core.Luminus.Logger.Notice("Cannot buy a non-consumable resource (" + resToBuy.Name + ") that is already owned by the user.");

                    }
                }
                else
                {
                    // Worth entries the user does not own yet are granted in every case.
                    _selectedState.AddResourceCount(snip.Name, snip.Count);
                    _diffState.AddResource(new UserResourceSnip(snip));
                }
            }

            // add diff, consume cost && generate metrics
            if (noOfNonAdded == 0 || noOfNonAdded < worth.GetResourceNames().Length)
            {
                // Cost is taken unless every worth entry was skipped. With worth {sword:1} and the
                // sword already owned on a non-consumable purchase, 1 < 1 fails and nothing is
                // charged; with worth {sword:1, gem:2} only the sword is skipped, 1 < 2 holds, so
                // the gem is granted and the cost deducted. An empty worth gives zero skips, so
                // cost is still taken.
                foreach (string resName in cost.GetResourceNames())
                {
                    ResourceSnip snip = cost.GetResource(resName);
                    // Deduction adds the negated count, and the diff records the same negative
                    // amount.
                    _selectedState.AddResourceCount(resName, -snip.Count);
                    _diffState.AddResource(new UserResourceSnip(resName, -snip.Count));
                }
            }

            // add metrics
            GetMetricsModificationHelper().ModifyMetrics(
                _metrics,
                new MetricModificationData(
                    MetricModifyAction.ADD,
                    TransactionConsts.GetMetricIDResourceBoughtWithVirtualCurrency(resToBuy.Name),
                    "1"
                )
            );

            // Along with the per-resource metric above, this shared total goes up once per
            // purchase, whether or not the cost was deducted.
            GetMetricsModificationHelper().ModifyMetrics(
                _metrics,
                new MetricModificationData(
                    MetricModifyAction.ADD,
                    "brimenex_resources_bought_with_virtual_currency",
                    "1"
                )
            );

            return OK(string.Empty);
        }
    }
}
