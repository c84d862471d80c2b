/*
 * Builds the action that displays a promo event, chosen by the event's display action type. Each
 * displayed variant first runs the meta's on-display action. Button handlers are wrapped so that,
 * after their own action, they report completion to analytics and mark the event complete in the
 * promo meta storage. The three custom panels (double tokens, free energy, unlucky13) are skipped
 * unless forced when their condition says so, in which case only completion runs. They are also
 * gated on the panel resource existing and on server connectivity.
 */
using Brimenex.Content.Core;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.ExpiringAccess;
using ValleRia.Logging;
using ValleRia.PromoCampaigns;
using System.Collections.Generic;
using ZENLALIA.Flow;
using Brimenex.Resources;
using Brimenex.Core;

namespace ZENLALIA.PromoCampaigns {
    public class EventPromoDisplayFactory : IEventPromoDisplayFactory {

        public EventPromoDisplayFactory() {
        }

        /* PUBLIC */
        public IAction GetDisplayPromo(PromoEvent _event, bool _force, string _referrer = null) {
            // Any other type, including null, is logged and yields a NullAction.
            switch (_event.DisplayActionType) {
                case "confirmation":
                    return ShowConfirmPanel(_event);
                case "info":
                    return ShowInfoPanel(_event);
                case "none":
                    return DisplayNothing(_event);
                case "double_tokens":
                    return GetDoubleTokens(_event, _force);
                case "free_energy":
                    return GetFreeEnergy(_event, _force);
                case "unlucky13":
                    return GetUnlucky13Promotion(_event, _force);
            }
            // Reached only when no case matched, so the event is neither shown nor completed.
            Logger.Error("Unknown display type: " + _event.DisplayActionType + " for promo event: " + _event.EventID);
            return new NullAction();
        }
        /* INTERNAL */
        private IAction WrapWithDisplay(IAction _action, PromoEvent _event) {
            // The meta's on-display action runs before the wrapped action.
            return new SequencialCompositeAction(
                CreateAction(_event.Meta.OnDisplayAction, _event.Meta.OnDisplayArguments),
                _action);
        }
        /// <summary>
        /// Will store that this event was completed when the button is pressed.
        /// </summary>
        public static IAction WrapWithCompletion(IAction _originalAction, PromoEvent _event)
        {
            // Order is fixed: the original action runs first, then the analytics report, then the
            // completion mark in IPromoMetaStorage.
            return
				new SequencialCompositeAction(
                _originalAction
                , new DelegateAction(() => {
                    DDNAAnalytics.EventPromoActionComplete(_event.EventID);
                })
                , new DelegateAction(() => {
                    IPromoMetaStorage storage = ServicesByType.GetService<IPromoMetaStorage>();
                    storage.MarkPromoComplete(_event.EventID);
                }));
			
        }
        /// <summary>
        /// Gets the button1 (Yes/Confirm) action for a given event. This action always results in the event completion.
        /// </summary>
        public static IAction GetButton1Action(PromoEvent _event)
        {
            return WrapWithCompletion(CreateAction(
                _event.Meta.OnButton1Pressed,
                _event.Meta.OnButton1PressedArguments),
                _event);
        }
        /// <summary>
        /// Gets the button2 (No/Cancel) action for a given event. This action always results in the event completion.
        /// </summary>
        public static IAction GetButton2Action(PromoEvent _event) {
            return WrapWithCompletion(CreateAction(
                _event.Meta.OnButton2Pressed,
                _event.Meta.OnButton2PressedArguments),
                _event);
        }

        private IAction ShowConfirmPanel(PromoEvent _event) 
        {
            return WrapWithDisplay(
                ActionFactory.CreateShowConfirmationPanel(
                    _event.Meta.Description,
                    _event.Meta.Button1Text,
                    _event.Meta.Button2Text,
                    string.Empty,
                    (GenericPanel.Notification n) => 
                    {
                    
                        // Either answer completes the event: accepted runs the button1 action and
                        // anything else the button2 action, each executed at once inside the panel
                        // callback.
                        if (n.accepted) 
                        {
                            GetButton1Action(_event).Execute();
                            
                        } else {
                            GetButton2Action(_event).Execute();
                        }
                    }, null), _event);
        }
        private IAction ShowInfoPanel(PromoEvent _event) {
            // The info panel has a single button, whose action is the button1 action wrapped with
            // completion, the same pair GetButton1Action builds.
            return WrapWithDisplay(ActionFactory.CreateShowNotificationPanel(
                _event.Meta.Description,
                _event.Meta.Button1Text,
                WrapWithCompletion(
                    CreateAction(_event.Meta.OnButton1Pressed, _event.Meta.OnButton1PressedArguments), _event))
                                   , _event);
        }
        private IAction DisplayNothing(PromoEvent _event) 
        {
            // With nothing to show, the on-display action still runs and the event is completed at
            // once.
            return WrapWithCompletion(
                WrapWithDisplay(
                    new NullAction(), _event), _event);
        }
        private IAction GetDoubleTokens(PromoEvent _event, bool _force) {
            bool shouldActivateDoubleTokens = true;
            // Forcing always activates; otherwise the promo is skipped when the TokensDuplicator
            // feature is already unlocked.
            if (_force) {
                shouldActivateDoubleTokens = true;
            }
            else {
                if (ZENLALIALumHelper.Instance.IsFeatureUnlocked("TokensDuplicator")) {
                    shouldActivateDoubleTokens = false;
                }
            }

            if (!shouldActivateDoubleTokens) {
                // A skipped promo shows nothing but still runs the completion steps.
                return WrapWithCompletion(new NullAction(), _event);
            }
            return GetFullActionForCustomPromoPanel(_event, ActionFactory.CreateShowDoubleTokensPromoPanel);
        }
        private IAction GetFreeEnergy(PromoEvent _event, bool _force) {
            bool shouldActivateFreeEnergy = true;
            IGameAvailabilityHelper helper = ServicesByType.GetService<IGameAvailabilityHelper>();
            if (_force) {
                shouldActivateFreeEnergy = true;
            }
            else {
                // Without forcing, free energy is shown only while the current energy source is
                // Energy.
                if (helper.CurrentEnergySource != EnergySource.Energy) {
                    shouldActivateFreeEnergy = false;
                }
            }
            if (!shouldActivateFreeEnergy) {
                return WrapWithCompletion(new NullAction(), _event);
            }
            return GetFullActionForCustomPromoPanel(_event, ActionFactory.CreateFreeEnergyPromoPanel);
        }
        private IAction GetUnlucky13Promotion(PromoEvent _event, bool _force) {
            bool shouldActivateUnlucky13 = true;
            if (_force) {
                shouldActivateUnlucky13 = true;
            }
            else {
                // Without forcing, the promo is skipped when the event's main resource feature is
                // already unlocked.
                if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(ZENLALIAPromoCampaigns.GetPromoMainResourceID(_event))) {
                    shouldActivateUnlucky13 = false;
                }
            }
            if (!shouldActivateUnlucky13) {
                return WrapWithCompletion(new NullAction(), _event);
            }
            return GetFullActionForCustomPromoPanel(_event, ActionFactory.CreateShowUnlucky13PromoPanel);
        }
        /// <summary>
        /// Takes the panel-building function as a parameter so the three custom promos share the
        /// resource check and the connection handling.
        /// </summary>
        private IAction GetFullActionForCustomPromoPanel(PromoEvent _event, System.Func<PromoEvent, IAction> _coreDisplayFunction) {
            string promoPanelParam = GetCustomPromoPanelResourceID(_event);
            // A missing panel resource gives a plain NullAction without the completion steps, so
            // the event is not marked complete.
            if (!Luminus.Instance.ResourceExists(promoPanelParam)) {
                return new NullAction();
            }
            IAction coreAction = WrapWithDisplay(_coreDisplayFunction(_event), _event);
            // The core action is the panel preceded by the on-display action. The second argument
            // covers the no-connection case that the warning text describes: the panel is still
            // shown if the resource is already active, and otherwise only a warning is logged.
            return ActionFactory.CreateSilentLumConnectionBasedAction(
                coreAction,
                new PredicateBasedDualAction(
                    () => ZENLALIAPromoCampaigns.IsResourceAlreadyActive(_event),
                    coreAction,
                    new Print("There is no connection to the server, and the resource: " + ZENLALIAPromoCampaigns.GetPromoMainResourceID(_event) + " has not been activated yet. Will not display the promo panel.", LogLevel.Warning)));
        }
        private string GetCustomPromoPanelResourceID(PromoEvent _event) {
            // The first button1 argument names the panel resource, so custom panel events need at
            // least one such argument.
            return _event.Meta.OnButton1PressedArguments[0];
        }
        private bool IsFeatureAlreadyActive(PromoEvent _event) {
            IExpiringAccessProvider provider = ServicesByType.GetService<IExpiringAccessProvider>();
            string resourceID = _event.Meta.OnButton1PressedArguments[0];
            return provider.IsFeatureActive(resourceID);
        }
        private static IAction CreateAction(string _actionID, IList<string> _arguments) {
            return PromoEventActionFactory.CreateAction(_actionID, _arguments);
        }
    }
}
