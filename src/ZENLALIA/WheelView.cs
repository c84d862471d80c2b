/*
 * Animates a wheel object toward a chosen tier and dispatches WheelSpinComplete when it stops.
 * SpinTo registers for Tick calls and spins at a constant 380 degrees per second. After 2.2 s a
 * delayed action switches to deceleration, with a constant negative acceleration picked so the
 * speed reaches zero at the target angle one or more full turns ahead. The stored rotation is the
 * negated z Euler angle.
 */
using UnityEngine;
using System;
using ValleRia.Core;
using ValleRia.Tick;
using ValleRia.Utils;
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA {
	public class WheelSpinComplete : ValleRia.Events.Event
	{
		public const string EVENT_ID = "WheelSpinComplete";
		
		public WheelSpinComplete()  : base(EVENT_ID) {
			
		}
	}
	
	public class WheelView : EventDispatcher, ITickListener
	{
		private const double INITIAL_SPEED = 380;
		private const double CONST_SPEED_DUR_SEC = 2.2;

		private LuckySpinWheelViewInfo m_allView;
		
		// Object
		private GameObject m_wheel;
		
		// State
		private int m_targetTier;
		private double m_currentRot;
		private double m_currentSpeed;
		private double m_accel;
		private bool m_decelerating;
		
		private double m_targetRot;
		private ValleRia.Actions.IAction m_decelerateAction;
		
		public WheelView (LuckySpinWheelViewInfo _allView, GameObject _wheel) {
			m_allView = _allView;
			m_wheel = _wheel;
		}

		public void SpinTo(int _tierIndex ) {
			m_targetTier = _tierIndex;
			m_accel = 1;
			m_decelerating = false;
			
			StartSpinning();
		}
		public void SpinToImmediately(int _tierIndex) {
			SetWheelRotation(FindRotationForItem(_tierIndex));
		}

		public LuckySpinWheelViewInfo AllViewInfo {
			get { return m_allView; }
		}
		
		private void SetWheelRotation(double _rotDegrees) {
			Vector3 tmp = m_wheel.transform.localEulerAngles;
			tmp.z = -(float)_rotDegrees;
			m_wheel.transform.localEulerAngles = tmp;
		}

		private double FindRotationForItem(int _indexOnWheel) {
			WheelTierView tier = m_allView.Tiers[ _indexOnWheel ];
			return tier.Rotation;
		}
		
		private void StartSpinning() {
			m_currentSpeed = INITIAL_SPEED;
			
			SW.TickAgent.AddListener(this);
			
			// Starting from the wheel's current angle lets a new spin continue from wherever the
			// wheel was left.
			m_currentRot = -m_wheel.transform.localEulerAngles.z;
			
			m_decelerateAction = new SequencialCompositeAction(
				new Delay(CONST_SPEED_DUR_SEC),
				new DelegateAction(StartDeceleration));
			m_decelerateAction.Execute();
		}
		
		private void StartDeceleration() {
			m_decelerating = true;
			UpdateDeceleration();
		}
		
		private void StopSpinning() {
			SW.TickAgent.RemoveListener(this);
			m_decelerateAction.Abort();
			
			base.DispatchEvent(new WheelSpinComplete());
		}
		
		private void UpdateDeceleration() {
			m_targetRot = FindRotationForItem(m_targetTier);
			
			// Taking the ceiling and adding one keeps the target at least a full turn ahead. For
			// example, at 1000° with a tier at -33°, this gives 4 turns, a target of 1407° and a
			// delta of 407°, so the acceleration is -72200/407, about -177.4.
			int curCircles = (int) Math.Ceiling(m_currentRot / 360d);
			curCircles++;
			m_targetRot += curCircles * 360;
			
			double deltaRot = m_targetRot - m_currentRot;
			m_accel = -(0.5 * INITIAL_SPEED * INITIAL_SPEED) / deltaRot;
		}

		public void Tick ( float _dt ) {
			m_currentRot += _dt * m_currentSpeed;
			if(m_decelerating) {
				m_currentSpeed += m_accel * _dt;
			}
			
			// Once the wheel passes the target it is clamped there each tick, and it stops only
			// after the speed has dropped below zero.
			if(m_decelerating && m_currentRot > m_targetRot) {
				m_currentRot = m_targetRot;
				if(m_currentSpeed < 0 ) {
					StopSpinning();
				}
				
			}
			
			SetWheelRotation(m_currentRot);
		}
	}
}
