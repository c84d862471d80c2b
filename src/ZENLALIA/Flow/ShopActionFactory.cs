/*
 * Builds actions that open shop upsell and offer panels. Each top-level method asks ShopUtils
 * whether the user is eligible for a named product. If so, it delegates to the matching Forced
 * builder; if not, it returns a NullAction. The check runs when the action is created, not when it
 * is executed. Forced builds panel actions with no check, and its Show methods build an action and
 * run it at once. Nothing from the top-level methods appears until the caller invokes Execute on
 * the returned action.
 */
namespace ZENLALIA.Flow
{
    public static class ShopActionFactory
    {
        /// <summary>
        /// The energy-related panels use UserEligibleForEnergyPurchase, here with the key
        /// "FreePass", while the Relaxed, Stats and StarterPack builders below use
        /// UserEligibleForPurchase. A caller that keeps this action and executes it later gets the
        /// eligibility decided at creation time, even if the user's state changed meanwhile.
        /// </summary>
        public static ValleRia.Actions.IAction CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus _upsellFocus = EternalHeartUpsellPanel.UpsellFocus.Energy, ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForEnergyPurchase("FreePass")
                ? Forced.CreateShowEternalHeartUpsellPanel(_upsellFocus, _onPurchase, _referrer, _minigame, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        /// <summary>
        /// An ineligible user still yields a newly created NullAction instead of null, so callers
        /// can call Execute on the result without a null check.
        /// </summary>
        public static ValleRia.Actions.IAction CreateShowMonthlyPassUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForEnergyPurchase("MonthlyPass")
                ? Forced.CreateShowMonthlyPassUpsellPanel(_onPurchase, _referrer, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        /// <summary>
        /// Gated by the energy eligibility check under the key "EnergyExtension"; the arguments
        /// then pass to Forced unchanged.
        /// </summary>
        public static ValleRia.Actions.IAction CreateShowEnergyExpansionUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForEnergyPurchase("EnergyExtension")
                ? Forced.CreateShowEnergyExpansionUpsellPanel(_onPurchase, _referrer, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        public static ValleRia.Actions.IAction CreateShowEnergyGeneratorUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForEnergyPurchase("EnergyGenerator")
                ? Forced.CreateShowEnergyGeneratorUpsellPanel(_onPurchase, _referrer, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        /// <summary>
        /// _focus has no default, so it is the only required argument here. All seven values pass
        /// to Forced in the same order, and eligibility uses the general check with the key
        /// "RelaxedMode".
        /// </summary>
        public static ValleRia.Actions.IAction CreateShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus _focus, string _minigame = null, ValleRia.Actions.IAction _onPurchase = null, ValleRia.Actions.IAction _onVideoWatched = null, ValleRia.Actions.IAction _onFreeTrial = null, string _referrer = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForPurchase("RelaxedMode")
                ? Forced.CreateShowRelaxedUpsellPanel(_focus, _minigame, _onPurchase, _onVideoWatched, _onFreeTrial, _referrer, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        public static ValleRia.Actions.IAction CreateShowStatsUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForPurchase("Stats")
                ? Forced.CreateShowStatsUpsellPanel(_onPurchase, _referrer, _minigame, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        public static ValleRia.Actions.IAction CreateShowStarterPackOfferPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
        {
            return ShopUtils.UserEligibleForPurchase("StarterPack")
                ? Forced.CreateShowStarterPackOfferPanel(_onPurchase, _referrer, _customActions)
                : new ValleRia.Actions.NullAction();
        }

        /// <summary>
        /// These builders skip every eligibility check. The gated methods above delegate here only
        /// after a positive check; calling Forced directly shows the panel regardless of
        /// eligibility.
        /// </summary>
        public static class Forced
        {
            public static ValleRia.Actions.IAction CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus _upsellFocus = EternalHeartUpsellPanel.UpsellFocus.Energy, ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
            {
                // The constructor takes _referrer and _minigame first and the focus third, unlike
                // this method's order. Swapping the two string arguments would still compile, so
                // keep the mapping exact when editing.
                return new ShowEternalHeartUpsellPanel(_referrer, _minigame, _upsellFocus, _onPurchase, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowEnergyExpansionUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                return new ShowEnergyExpansionUpsellPanel(_referrer, _onPurchase, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowMonthlyPassUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                // Unlike the eternal heart builder, the callback moves after _referrer when passed
                // to the constructor; the three-argument builders below follow the same pattern.
                return new ShowMonthlyPassUpsellPanel(_referrer, _onPurchase, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowEnergyGeneratorUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                return new ShowEnergyGeneratorUpsellPanel(_referrer, _onPurchase, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus _focus, string _minigame = null, ValleRia.Actions.IAction _onPurchase = null, ValleRia.Actions.IAction _onVideoWatched = null, ValleRia.Actions.IAction _onFreeTrial = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                // Arguments are reordered for the constructor: _referrer moves ahead of _minigame
                // and the three callbacks. Because the two strings share a type and the three
                // callbacks share a type, a wrong order would still compile.
                return new ShowRelaxedUpsellPanel(_focus, _referrer, _minigame, _onPurchase, _onVideoWatched, _onFreeTrial, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowStatsUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
            {
                // The constructor expects _referrer before _minigame, while this method takes
                // _onPurchase first and _referrer second.
                return new ShowStatsUpsellPanel(_referrer, _minigame, _onPurchase, _customActions);
            }

            public static ValleRia.Actions.IAction CreateShowStarterPackOfferPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                return new ShowStarterPackOfferPanel(_referrer, _onPurchase, _customActions);
            }

            /// <summary>
            /// Each Show method builds its action through the Forced builder and calls Execute
            /// immediately. These methods always bypass the eligibility gate and return nothing the
            /// caller could keep or run again.
            /// </summary>
            public static void ShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus _upsellFocus = EternalHeartUpsellPanel.UpsellFocus.Energy, ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
            {
                CreateShowEternalHeartUpsellPanel(_upsellFocus, _onPurchase, _referrer, _minigame, _customActions).Execute();
            }

            public static void ShowEnergyExpansionUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                CreateShowEnergyExpansionUpsellPanel(_onPurchase, _referrer, _customActions).Execute();
            }

            public static void ShowEnergyGeneratorUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                CreateShowEnergyGeneratorUpsellPanel(_onPurchase, _referrer, _customActions).Execute();
            }

            /// <summary>
            /// The argument order matches CreateShowRelaxedUpsellPanel, so callers can switch
            /// between building the action and showing the panel directly without reordering
            /// arguments.
            /// </summary>
            public static void ShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus _focus, string _minigame = null, ValleRia.Actions.IAction _onPurchase = null, ValleRia.Actions.IAction _onVideoWatched = null, ValleRia.Actions.IAction _onFreeTrial = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                CreateShowRelaxedUpsellPanel(_focus, _minigame, _onPurchase, _onVideoWatched, _onFreeTrial, _referrer, _customActions).Execute();
            }

            public static void ShowStatsUpsellPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, string _minigame = null, ShopPanelActions _customActions = null)
            {
                CreateShowStatsUpsellPanel(_onPurchase, _referrer, _minigame, _customActions).Execute();
            }

            public static void ShowStarterPackOfferPanel(ValleRia.Actions.IAction _onPurchase = null, string _referrer = null, ShopPanelActions _customActions = null)
            {
                // As with the other Show methods, the action is created, executed once and not
                // kept.
                CreateShowStarterPackOfferPanel(_onPurchase, _referrer, _customActions).Execute();
            }
        }
    }
}
