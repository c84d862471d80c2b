/*
 * Builds the upgrades shop's tier list and gives the daily boost tier special handling. The list
 * is assembled by inserting at index zero, so each later insert lands in front. The final order is
 * DailyBoost, then the store game modes, then RemoveAds when it should be shown, then the
 * miscellaneous store items. Pressing the daily boost tier runs an action that either reports the
 * unlock as not allowed or logs the unlock and asks the user to create an account. A successful
 * login refreshes the shop and may show the account benefits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA;
using ZENLALIA.Store;
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.Core;
using Brimenex.Content.Core;
using Brimenex.Core;

public class UpgradesShopPanel : AbstractTierShopPanel {
    #region AbstractTierShopPanel
    protected override IList<string> ItemsOrdered {
        get {
            List<string> storeMiscelaneous = ZENLALIALumHelper.Instance.GetStoreMiscelaneous(true);
            if(ZENLALIALumHelper.Instance.ShouldDisplayRemoveAdsProduct())
                storeMiscelaneous.Insert(0, "RemoveAds");

            storeMiscelaneous.InsertRange(0, GetStoreModes());
            storeMiscelaneous.Insert(0, "DailyBoost");
            return storeMiscelaneous;
        }
    }
    
    #endregion

    #region IPanel Members
    public override ShopPanel.Type PanelType {
        get { return ShopPanel.Type.Upgrades; }
    }

    public override string PanelID {
        get {
            return "UpgradesPanel";
        }
    }

    #endregion

    #region Private
    protected override void InitializeTierShopCustom() {
    }

    protected override void OnTierPressedCustom(ShopTier _tier) {
        // Only the daily boost tier gets extra handling here.
        if(_tier.ResourceID == "DailyBoost") {
            GetDailyBoostUnlockAction().Execute();
        }
    }

    private IAction GetDailyBoostUnlockAction() {
        // IsDailyBoostUnlocked chooses between two paths: the unlock-not-allowed notice, or a
        // sequence that first sends the analytics unlock event and then shows the create-account
        // panel.
        return new PredicateBasedDualAction(
            () => ZENLALIALumHelper.Instance.IsDailyBoostUnlocked,
            StoreActionProviderFactory.GetDefaultProvider(gameObject).GetUnlockNotAllowed(new UnlockNotAllowed("DailyBoost")),
            new SequencialCompositeAction(
                new DelegateAction<string>(ZENLALIAAnalytics.instance.UnlockItem, "DailyBoost"),
                ActionFactory.CreateShowCreateAccountPanel(
                    DelegateActions.Create(OnLoginSuccess),
                    DelegateActions.Create(OnLoginFailure)
                ))
        );
    }

    private void OnLoginSuccess() {
        SW.Logger.Debug("SUCCESS - Account login in Upgrades shop has succeeded");
        Refresh();
        ShowAccountRewardPanel();
    }

    private void ShowAccountRewardPanel() {
        string resource = "show_fb_reward_first_time";
        IPerUserFlagMgr flagManager = ValleRia.Application.ServicesByType.GetService<IPerUserFlagMgr>();
        // The benefits prompt appears only while this per-user flag is false. Nothing here sets
        // the flag.
        if(flagManager.GetFlag(resource) == false)
            ActionFactory.CreateShowAccountBenefitsAndPromptToStartDailyBoost().Execute();
    }

    private void OnLoginFailure() {
        SW.Logger.Debug("FAILURE - Account login in Upgrades shop has failed");
    }

    private IList<string> GetStoreModes() {
        List<FriendlyGameResource> storeModes = new List<FriendlyGameResource>(new[] {
            new FriendlyGameResource(Luminus.Instance.GetResource("SingleGameMode")),
            new FriendlyGameResource(Luminus.Instance.GetResource("CustomWorkout")),
            new FriendlyGameResource(Luminus.Instance.GetResource("RelaxedMode"))
        });

        // Hidden modes are dropped. Locked modes come first and unlocked ones after, each group
        // keeping the fixed order. For example, with all three visible and only CustomWorkout
        // unlocked, the result is SingleGameMode, RelaxedMode, CustomWorkout.
        var visibleAndLockedFeatures = storeModes.Where(item => item.Visible == true).Where(item => ZENLALIALumHelper.Instance.IsFeatureUnlocked(item.Name) == false).Select(item => item.Name).ToList();
        var visibleAndUnlockedFeatures = storeModes.Where(item => item.Visible == true).Where(item => ZENLALIALumHelper.Instance.IsFeatureUnlocked(item.Name) == true).Select(item => item.Name).ToList();

        visibleAndLockedFeatures.AddRange(visibleAndUnlockedFeatures);
        return visibleAndLockedFeatures;
    }
    #endregion
}
