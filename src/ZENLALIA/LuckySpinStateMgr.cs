/*
 * Drives the Lucky Spin flow as a state machine and reports outcomes as dispatched events. State
 * is rebuilt from the stored wheel and prize at construction and after some failures. The main
 * path is: request the wheel, press spin, request the prize, watch a rewarded ad, spin the wheel,
 * then collect the prize, and on day 14 the grand prize too. Each server step attaches a
 * ListenOnce handler for TransactionComplete before starting the request through
 * ZENLALIALumHelper. Success is then judged by re-reading stored data, or by the event's Success
 * flag for the grand prize.
 */
using System;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA
{
    public class LuckySpinStateMgr : EventDispatcher
    {
        /// <summary>
        /// This field is written only through SetState, so every state change is logged.
        /// </summary>
        LuckySpinState m_state;

        RewardedAdPlayer m_adPlayer;

        // Compute time based on this, instead of System.DateTime.UtcNow
        DateTime m_initialTime;

        /// <summary>
        /// Prize snapshot taken at construction and replaced by RequestPrize; HandlePrizeCollected
        /// reports this value rather than re-reading storage.
        /// </summary>
        LuckySpinPrizeInfo m_prize;

        /// <summary>
        /// Set only by HandlePrizeCollected and never cleared in this class; once it is set,
        /// GrandPrize returns it.
        /// </summary>
        LuckySpinGrandPrizeInfo m_grandPrize;

        /// <summary>
        /// DeduceState must run before HandleAppStart, because HandleAppStart switches on m_state
        /// to decide whether to request the wheel.
        /// </summary>
        public LuckySpinStateMgr() : base()
        {
            DeduceState();
            DebugLog( "State: " + m_state );

            HandleAppStart();

            m_initialTime = DateTime.UtcNow;

            m_prize = LuckySpinUtils.GetPrize();
        }

        /// <summary>
        /// Only Initial and PrizeCollected request the wheel. With no callbacks, a wheel that is
        /// already valid leaves the state as it is, and a newly fetched valid wheel moves it to
        /// WheelKnown.
        /// </summary>
        public void HandleAppStart() {
            switch ( m_state )
            {
                case LuckySpinState.Initial:
                case LuckySpinState.PrizeCollected:
                    RequestWheel();
                break;
            }
        }

        /// <summary>
        /// The cooldown check comes first, so no state is acted on until TimeToNextSpin reaches
        /// zero. Setting SpinProcessStarted before the asynchronous work sends a repeat press
        /// during the prize request or the ad into the default branch. PrizeKnown skips the request
        /// and goes straight to the ad.
        /// </summary>
        public void HandleSpinPressed() {
            if ( !CanSpinNow )
            {
                DispatchEvent( new SpinNotAvailableYet() );
                return;
            }

            switch ( m_state )
            {
                case LuckySpinState.Initial:
                case LuckySpinState.WheelKnown:
                    SetState( LuckySpinState.SpinProcessStarted );
                    RequestPrize(new DelegateAction(WatchAd), new DelegateAction(HandlePrizeRequestFailed));
                    break;

                case LuckySpinState.PrizeKnown:
                    SetState( LuckySpinState.SpinProcessStarted );
                    WatchAd();
                    break;

                case LuckySpinState.Spinning:
                    DispatchEvent( new CurrentlySpinning() );
                    break;

                default:
                    DebugLog( "The Spin button ws pressed but the Lucky Spin is in an incompatible state: " + m_state );
                    DispatchEvent( new InvalidStateForSpinning() );
                    break;
            }
        }

        /// <summary>
        /// Further spin presses in this state get CurrentlySpinning.
        /// </summary>
        public void HandleSpinWheel() {
            SetState(LuckySpinState.Spinning);
        }

        /// <summary>
        /// On failure the state is rebuilt from storage instead of staying Spinning, then
        /// PrizeCollectionFailed is dispatched; on success control goes to HandlePrizeCollected.
        /// </summary>
        public void HandleWheelSpinComplete() {
            CollectPrize(new DelegateAction(()  => {
                HandlePrizeCollected();
            }), new DelegateAction(() => {
                DeduceState();
                DispatchEvent(new PrizeCollectionFailed());
            }));
        }

        #region Spin steps

        /// <summary>
        /// HandleSpinPressed has no case for StartedWatchingAd, so a press while in this state
        /// reaches its default branch.
        /// </summary>
        void HandleAdStarting() {
            SetState( LuckySpinState.StartedWatchingAd );

            DispatchEvent(new SpinAdStarted());
        }

        /// <summary>
        /// Rebuilding from storage replaces SpinProcessStarted with Initial, PrizeCollected,
        /// PrizeKnown or WheelKnown, depending on the stored wheel and prize.
        /// </summary>
        void HandleAdFailed() {
            DeduceState();

            DispatchEvent(new SpinAdFailed());
        }

        /// <summary>
        /// Re-reads the stored prize after the ad. If it is not valid, this method requests one and
        /// re-enters itself on success, so ReadyToSpinWheel is dispatched from here only when a
        /// valid prize is stored. A failed request ends with PrizeRequestFailed.
        /// </summary>
        void HandleAdFinished() {
            var prize = LuckySpinUtils.GetPrize();
            if (prize.IsValid)
            {
                DispatchEvent(new ReadyToSpinWheel());
            }
            else
            {
                RequestPrize(new DelegateAction(HandleAdFinished), new DelegateAction(HandlePrizeRequestFailed));
            }
        }

        private void HandlePrizeRequestFailed()
        {
            DispatchEvent(new PrizeRequestFailed());
        }

        /// <summary>
        /// Dispatches PrizeCollected first, then reads and caches the stored grand prize.
        /// Grand-prize collection is attempted only when the grand prize's DayIndex is 14.
        /// </summary>
        public void HandlePrizeCollected()
        {
            DispatchEvent(new PrizeCollected(m_prize));

            m_grandPrize = LuckySpinUtils.GetGrandPrize();
            // DAY 14
            if( m_grandPrize.DayIndex == 14 )
            {
                CollectGrandPrize( new DelegateAction(() => {
                    DispatchEvent(new GrandPrizeCollected(m_grandPrize));
                }), 
                new DelegateAction(() => {
                    DispatchEvent(new GrandPrizeCollectionFailed());
                }) );
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Recomputed on every read from the stored prize and the time captured at construction;
        /// CanSpinNow treats zero or less as available.
        /// </summary>
        public TimeSpan TimeToNextSpin
        {
            get
            {
                return LuckySpinUtils.TimeToNextSpin( m_initialTime );
            }
        }

        public bool CanSpinNow
        {
            get
            {
                return TimeToNextSpin <= TimeSpan.Zero;
            }
        }

        public LuckySpinState CurrentState
        {
            get
            {
                return m_state;
            }
        }

        /// <summary>
        /// Until HandlePrizeCollected has run, each read parses the stored grand prize again.
        /// </summary>
        public LuckySpinGrandPrizeInfo GrandPrize
        {
            get
            {
                if( m_grandPrize != null )
                {
                    return m_grandPrize;
                }

                return LuckySpinUtils.GetGrandPrize();
            }
        }

        #endregion

        void SetState( LuckySpinState _state )
        {
            DebugLog( "New state: " + _state );
            m_state = _state;
        }

        #region Flux steps

        /// <summary>
        /// A wheel that is already stored counts as success right away and leaves the state
        /// unchanged. Otherwise the handler is attached before the request is issued, so a
        /// completion dispatched during the request call is still caught. The handler ignores the
        /// event's contents and judges success only by whether the stored wheel is now valid.
        /// </summary>
        public void RequestWheel(IAction _onSuccess = null, IAction _onFailure = null)
        {
            LuckySpinWheelInfo wheel = LuckySpinUtils.GetWheel();
            if( wheel.IsValid )
            {
                if (_onSuccess != null)
                {
                    _onSuccess.Execute();
                }

                return;
            }

            EventReceiver<TransactionComplete>.ListenOnce( LuminusDispatchProxy.Instance, delegate(TransactionComplete ev) 
            {
                LuckySpinWheelInfo newLuckySpinWheel = LuckySpinUtils.GetWheel();

                if ( newLuckySpinWheel.IsValid )
                {
                    SetState( LuckySpinState.WheelKnown );

                    if (_onSuccess != null)
                    {
                        _onSuccess.Execute();
                    }
                }
                else
                {
                    if (_onFailure != null)
                    {
                        _onFailure.Execute();
                    }
                }
            });

            ZENLALIALumHelper.Instance.ExecuteRequestLuckySpinWheel();
        }

        /// <summary>
        /// m_prize is overwritten even when the stored prize is not yet known. The success path
        /// below requires a valid prize that is not collected, the shortcut above IsKnown.
        /// </summary>
        void RequestPrize( IAction _onSuccess = null, IAction _onFailure = null )
        {
            LuckySpinPrizeInfo unknownPrize = LuckySpinUtils.GetPrize();
            m_prize = unknownPrize;
            if( unknownPrize.IsKnown )
            {
                if (_onSuccess != null)
                {
                    _onSuccess.Execute();
                }
                return;
            }

            // A prize that is valid but already collected after the transaction goes to the
            // failure callback.
            EventReceiver<TransactionComplete>.ListenOnce( LuminusDispatchProxy.Instance, delegate(TransactionComplete ev) 
            {
                LuckySpinPrizeInfo newLuckySpinPrize = LuckySpinUtils.GetPrize();

                if ( newLuckySpinPrize.IsValid && !newLuckySpinPrize.Collected )
                {
                    m_prize = newLuckySpinPrize;
                    SetState( LuckySpinState.PrizeKnown );

                    if (_onSuccess != null)
                    {
                        _onSuccess.Execute();
                    }
                }
                else
                {
                    if (_onFailure != null)
                    {
                        _onFailure.Execute();
                    }
                }
            });

            ZENLALIALumHelper.Instance.ExecuteRequestLuckySpinPrize();
        }

        /// <summary>
        /// Creates the ad player once and reuses it on later spins. SpinAdStarted is dispatched
        /// right after showing begins, without a state change.
        /// </summary>
        void WatchAd()
        {
            DebugLog( "Will now attempt to play the Ad" );
            if (m_adPlayer == null)
            {
                m_adPlayer = new RewardedAdPlayer(1, "LuckySpinReward", "VideoLuckySpinReward", 2);
            }

            // Workaround for weird situations
            EventReceiver<RewardedAdsShownCompletely> successReceiver = null;
            // Both receivers are declared before either is assigned, so each lambda captures the
            // other's variable. Whichever event fires first detaches the other handler, so one ad
            // yields a single outcome.
            EventReceiver<RewardedAdsFailedToComplete> failureReceiver = null;
            successReceiver = EventReceiver<RewardedAdsShownCompletely>.ListenOnce( m_adPlayer, delegate( RewardedAdsShownCompletely ev ) {
                m_adPlayer.RemoveListener( failureReceiver );

                HandleAdFinished();
            });

            failureReceiver = EventReceiver<RewardedAdsFailedToComplete>.ListenOnce( m_adPlayer, delegate( RewardedAdsFailedToComplete ev ) {
                Logger.Error("RewardedAdsFailedToComplete");

                m_adPlayer.RemoveListener( successReceiver );

                HandleAdFailed();
            });

            m_adPlayer.StartShowing();

            DispatchEvent(new SpinAdStarted());
        }

        /// <summary>
        /// Success requires the stored prize to be collected after the transaction, and only then
        /// does the state become PrizeCollected. On failure the state is left for the caller's
        /// callback to handle.
        /// </summary>
        void CollectPrize(IAction _onSuccess = null, IAction _onFailure = null)
        {
            DebugLog("Will now collect the prize");

            EventReceiver<TransactionComplete>.ListenOnce( LuminusDispatchProxy.Instance, delegate(TransactionComplete ev) 
            {
                LuckySpinPrizeInfo prize = LuckySpinUtils.GetPrize();

                if ( prize.IsCollected )
                {
                    SetState( LuckySpinState.PrizeCollected );
                    if (_onSuccess != null)
                    {
                        _onSuccess.Execute();
                    }
                }
                else
                {
                    if (_onFailure != null)
                    {
                        _onFailure.Execute();
                    }
                }
            });

            ZENLALIALumHelper.Instance.ExecuteCollectLuckySpinPrize();
        }

        /// <summary>
        /// Unlike the other requests, success here comes from the event's Success flag rather than
        /// from re-reading stored data, and the state is not changed.
        /// </summary>
        void CollectGrandPrize(IAction _onSuccess = null, IAction _onFailure = null)
        {
            DebugLog( "Will now collect the Grand Prize" );

            EventReceiver<TransactionComplete>.ListenOnce( LuminusDispatchProxy.Instance, delegate(TransactionComplete ev) 
            {
                if ( ev.Success )
                {
                    if (_onSuccess != null)
                    {
                        _onSuccess.Execute();
                    }
                }
                else
                {
                    if (_onFailure != null)
                    {
                        _onFailure.Execute();
                    }
                }
            });

            ZENLALIALumHelper.Instance.ExecuteCollectLuckySpinGrandPrize();
        }

        #endregion


        #region State handling

        /// <summary>
        /// Derives the state from storage alone. Without a valid wheel, a prize that is not valid
        /// or not collected gives Initial, and a collected prize gives PrizeCollected. With a valid
        /// wheel, a known uncollected prize gives PrizeKnown, and anything else, such as a
        /// collected prize, gives WheelKnown.
        /// </summary>
        void DeduceState()
        {
            LuckySpinWheelInfo wheel = LuckySpinUtils.GetWheel();
            LuckySpinPrizeInfo prize = LuckySpinUtils.GetPrize();
            if ( !wheel.IsValid )
            {
                if( !prize.IsValid )
                {
                    // Spinner not available or not available yet (5 minute window)
                    SetState( LuckySpinState.Initial );
                }
                else if( prize.Collected )
                {
                    SetState( LuckySpinState.PrizeCollected );
                }
                else
                {
                    SetState( LuckySpinState.Initial );
                }
            }
            else if ( prize.IsKnown && !prize.Collected )
            {
                SetState( LuckySpinState.PrizeKnown );
            }
            else
            {
                SetState( LuckySpinState.WheelKnown );
            }
        }

        #endregion


        #region Logging

        /// <summary>
        /// Prefixes every message with the class name before logging it at debug level.
        /// </summary>
        void DebugLog( string _msg )
        {
            Logger.Debug( "LuckySpinStateMgr: " + _msg );
        }
        #endregion
    }

}
