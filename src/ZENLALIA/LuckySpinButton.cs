/*
 * Button that opens the lucky spin panel and shows whether a spin can be taken now. While enabled,
 * a one-second TickHelper interval asks LuckySpinStateMgr for the time to the next spin and for
 * availability, updating the countdown each time. A change to Available moves the countdown off to
 * the right and starts the spinning wheel and lights. A change to NotAvailable brings the
 * countdown back and stops both. The first status after None snaps the countdown instead of
 * sliding it, and OnDisable resets the status to None so that each enable starts with a snap.
 */
using UnityEngine;
using System;
using ValleRia.Application;
using ValleRia.Tick;

namespace ZENLALIA {
	public class LuckySpinButton : MonoBehaviour
	{
		// Values
		private const float COUNTDOWN_SLIDE_DUR = 0.35f;
		private const float WHEEL_SPIN_DUR = 1f;
		
		
		// Refs
		public UIButton m_button;
		public UISprite m_countdownContainer;
		public UISprite m_wheel;
		public UISprite[] m_lights;
		
		private Vector3 m_countdownInPos;
		private Vector3 m_countdownOutPos;
		
		private LongTimeRollerPanel m_countdown;
		private TickReceiver m_countdownInterval;

		// state stuff
		private enum SpinStatus {
			None,
			Available,
			NotAvailable
		}
		/// <summary>
		/// None means no status has been applied yet; SetSpinAvailable treats a change away from
		/// None as the initial call.
		/// </summary>
		private SpinStatus m_status;

		private ILightSequence m_lightSeq;

		// Component stuff
		void Awake() {
			m_status = SpinStatus.None;
			SetupReferences();
			SetupHandlers();
		}
		void OnEnable() {
			SetSpinAvailable( StateMgr.CanSpinNow );
			StartCountdown();
		}
		void OnDisable() {
			StopCountdown();
			StopSpinningWheel();
			HideLights();
			m_status = SpinStatus.None;
		}

		// Implementation
		private void SetupReferences() {
			m_countdown = m_countdownContainer.GetComponentInChildren<LongTimeRollerPanel>();
			
			m_countdownInPos = m_countdownContainer.transform.localPosition;
			// The hidden position is the shown position moved right by the container's bounds
			// width.
			m_countdownOutPos = m_countdownInPos + Vector3.right * m_countdownContainer.CalculateBounds().size.x;

			HideLights();
		}
		private void SetupHandlers() {
			m_button.onClick.Add(new EventDelegate(this,"OnButtonPressed"));
		}

		public void OnButtonPressed() {
			ZENLALIAAnalytics.instance.FlowEvent("LuckySpinButtonPressed",null,null);
			
			SoundManager.instance.PlaySoundOnce( GraphicLayer.ins.SND_ID_BTN_CLICK );
			ZENLALIA.Flow.ActionFactory.CreateShowLuckySpinPanel().Execute();
		}

		private void StartCountdown () {
			m_countdown.Initialize();
			// The previous interval is removed before a new one is created, so only one interval
			// ticks after repeated enables.
			TickHelper.RemoveReceiver(m_countdownInterval);
			m_countdownInterval = TickHelper.SetInterval(TimeSpan.FromSeconds(1), UpdateCountdown);
			// Calling once right away shows the correct time and status without waiting for the
			// first one-second tick.
			UpdateCountdown();
		}
		private void StopCountdown() {
			TickHelper.RemoveReceiver(m_countdownInterval);
		}
		
		private void UpdateCountdown( float _dt = 0f  ) {
			m_countdown.ShowTime( StateMgr.TimeToNextSpin );
			SetSpinAvailable( StateMgr.CanSpinNow );
		}

		private void SlideInCountdown() {
			Anims.Perform(new Anims.ActionEase( new Anims.MoveTo(COUNTDOWN_SLIDE_DUR, m_countdownInPos) , Interpolation.type.QuadOut ), m_countdownContainer);
		}
		private void SlideOutCountdown() {
			Anims.Perform(new Anims.ActionEase( new Anims.MoveTo(COUNTDOWN_SLIDE_DUR, m_countdownOutPos) , Interpolation.type.QuadOut ), m_countdownContainer);
		}
		
		private void SetCountdownVisibleImmediately( bool _visible ) {
			if(_visible) {
				m_countdownContainer.transform.localPosition = m_countdownInPos;
			} else {
				m_countdownContainer.transform.localPosition = m_countdownOutPos;
			}
		}

		/// <summary>
		/// ApplyNewStatus runs only when availability actually changes, so the per-second polling
		/// does not restart animations each tick.
		/// </summary>
		private void SetSpinAvailable( bool _available ) {
			SpinStatus oldStatus = m_status;
			m_status = _available ? SpinStatus.Available : SpinStatus.NotAvailable;
			if( m_status != oldStatus ) {
				ApplyNewStatus( m_status, oldStatus == SpinStatus.None );
			}
		}

		private void StartSpinningWheel() {
			// Each turn takes 7.5 s, so 10000 turns give a RotateBy of 75000 s and -3600000
			// degrees, which runs until StopSpinningWheel cancels it.
			float durationS = WHEEL_SPIN_DUR * 7.5f;
			int numSpins = 10000;
			Anims.Perform(new Anims.RotateBy(durationS * numSpins, -360 * numSpins), m_wheel);
		}
		private void StopSpinningWheel() {
			Anims.Cancel(m_wheel.gameObject);
		}

		private void ShowLights() {
			m_lightSeq = LightSequenceFactory.GetSpinButtonSeq();
			m_lightSeq.Run( LightSequenceUtils.GetListFromNGUISprites( m_lights ) );
		}
		private void HideLights() {
			// HideLights is first called from SetupReferences, before any sequence exists, so
			// m_lightSeq can still be null here.
			if( m_lightSeq != null) {
				m_lightSeq.Stop();
			}
			foreach(UISprite sprite in m_lights) {
				sprite.alpha = 0f;
			}
		}
		
		private void ApplyNewStatus( SpinStatus _status, bool _initialCall ) {
			if(_status == SpinStatus.Available) {
				if(_initialCall) {
					SetCountdownVisibleImmediately(false);
				} else {
					SlideOutCountdown();
				}
				StartSpinningWheel();
				ShowLights();
			} else {
				if(_initialCall) {
					SetCountdownVisibleImmediately(true);
				} else {
					SlideInCountdown();
				}
				StopSpinningWheel();
				HideLights();
			}
		}

		private LuckySpinStateMgr StateMgr {
			// The service is looked up again on every access rather than cached.
			get { return ServicesByType.GetService<LuckySpinStateMgr>(); }
		}
	}
}
