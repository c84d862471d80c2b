/*
 * A promo panel whose yes button collects the promo's main resource. It stays open until the
 * resource is collected or already active, and ignores outside taps and the back button until
 * then. On enable it shows a countdown that updates every second when the resource carries
 * expiring access; disable removes that tick receiver. Collection registers a one-shot
 * TransactionComplete listener and then asks the helper to collect. Success runs the promo's
 * completion wrapper around OnClose, and failure offers retry or cancel.
 */
using System;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Actions;
using ValleRia.Utils.Date;
using ValleRia.PromoCampaigns;
using ValleRia.PersistentStorage;
using ZENLALIA.PromoCampaigns;
using ValleRia.Core;
using ZENLALIA;
using ValleRia.Events;
using ZENLALIA.Flow;
using ValleRia.Localization;
using ValleRia.Logging;
using ValleRia.Tick;
using UnityEngine;

public abstract class AbstractResourceCollectingPromoPanel : AbstractPromoPanel {
    bool m_startedCollecting;

    TickReceiver m_countdownInterval;
    DateTime m_initialTime;

    public void Initialize(PromoEvent _event) {
        // This method hides the base Initialize rather than overriding it, so it runs only when
        // called through this type. The reset below comes after base.Initialize, which has already
        // run InitPanel.
        base.Initialize(_event);

        m_startedCollecting = false;
    }

    protected override bool ShouldShow {
        get {
            // A null Resource makes the base Initialize close the panel at once.
            return Resource != null; //do not show promo if character not in db yet
        }
    }

    protected override void DisableCustom() {
        TickHelper.RemoveReceiver(m_countdownInterval);
    }

    protected override void EnableCustom() {
        base.EnableCustom();

        HideElement(ExpirationWidget);
        CheckShowCountdown();
    }

    protected override void OnHardwareBtnPressed() {
        if (IsResourceAlreadyActive)
            OnClose();
    }

    protected override PanelActions DefaultActionPack {
        get {
            return new PanelActions();
        }
    }

    void CheckShowCountdown() {
        DateTime expirDate = ExpirationDate;

        // DateTime.MaxValue is ExpirationDate's no-expiry result, so the widget stays hidden and
        // no tick is scheduled.
        if (expirDate == DateTime.MaxValue)
            return;

        m_initialTime = DateTime.UtcNow;
        ShowElement(ExpirationWidget);
        UpdateCountdown();

        // Any earlier interval is dropped before a new one is created, so a repeated enable never
        // leaves two timers updating the roller.
        TickHelper.RemoveReceiver(m_countdownInterval);
        m_countdownInterval = TickHelper.SetInterval(TimeSpan.FromSeconds(1), UpdateCountdown);
    }

    protected override void OnTouchedOutside() {
        if (IsResourceAlreadyActive)
            OnClose();
    }

    #region protected members

    protected override void OnYesBtnTouched() {
        // This flag stays true after a failed transaction. While the retry dialog is up, further
        // yes taps are ignored and only the dialog can retry.
        if (m_startedCollecting) 
            return; //means we already clicked

        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);

        if (IsResourceAlreadyActive) {
            OnClose();
            return;
        }

        m_startedCollecting = true;
        CollectResource();
    }

    #endregion

    #region private members

    void CollectResource() {
        // The listener is registered before the collect call so the result event is caught. Each
        // retry from the dialog registers a fresh one-shot listener.
        EventReceiver<TransactionComplete>.ListenOnce(LuminusDispatchProxy.Instance, (TransactionComplete ev) => {
            if (ev.Success) {
                EventPromoDisplayFactory.WrapWithCompletion(new DelegateAction(OnClose), Promo).Execute();
            }
            else {
                //Error handling.
                ActionFactory.CreateShowConfirmationPanel(
                    TextManager.Translate("msgPromoActionError"), 
                   TextManager.Translate("btnTryAgain"), 
                   TextManager.Translate("btnCancel"), 
                   String.Empty, 
                   (GenericPanel.Notification n) => {
                        if (n.accepted) {
                            CollectResource();
                        }
                        else {
                            OnClose();
                        }
                    }
               ).Execute();
            }
        });
        
        ZENLALIALumHelper.Instance.CollectResource(ResourceID);
    }

    DateTime ExpirationDate {
        get {
            FriendlyGameResource res = Resource;
            if (!res.HasTrait(ContextConsts.kTraitExpiringAccess))
                return DateTime.MaxValue; //means it shouldn't expire - should point to a date waaay far in the future.

            ExpiringAccessContext eaCtx = res.GetContext<ExpiringAccessContext>(ContextConsts.kTraitExpiringAccess);
            if (eaCtx == null)
                return DateTime.MaxValue;

            // An explicit ExpirationDate is preferred; otherwise the value is now plus Duration,
            // recomputed on every read. If neither is set, the default DateTime (MinValue) is
            // returned, which is not MaxValue, so the countdown is still shown.
            DateTime expireDate = new DateTime();

            if (eaCtx.ExpirationDate != default(DateTime)) {
                expireDate = eaCtx.ExpirationDate;
            }
            else {
                if (eaCtx.Duration != default(TimeSpan)) {
                    expireDate = DateTime.UtcNow + eaCtx.Duration;
                }
            }

            return expireDate;
        }
    }

    bool IsResourceAlreadyActive {
        get {
            return ZENLALIAPromoCampaigns.IsResourceAlreadyActive(Promo);
        }
    }

    string ResourceID {
        get {
            return ZENLALIAPromoCampaigns.GetPromoMainResourceID(Promo);
        }
    }

    FriendlyGameResource Resource {
        get {
            return FriendlyGameResource.GetFriendlyOrNull(ResourceID);
        }
    }

    void UpdateCountdown(float _dt = 0f) {
        // The optional float lets this serve as the tick callback. m_initialTime, recorded when
        // the countdown started, is passed with the expiration date to DateUtils.TimeToExpiration.
        EventCountdownRoller.ShowTime(DateUtils.TimeToExpiration(ExpirationDate, SW.LastAccessProvider, m_initialTime));
    }

    #endregion
}
