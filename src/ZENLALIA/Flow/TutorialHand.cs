/*
 * A tutorial pointer that puts a hand sprite over a screen point or a named UI element, slides and
 * fades it in and out using timings read from Vars, and plays a tap animation a given number of
 * times. Start must run first: it finds the hand and tap sprites and creates the private event
 * dispatcher. Init then sets the orientation and reads the tuning values. PositionOver or
 * PositionAt computes the target in m_position and places the hand at an offset entry point, and
 * FadeIn moves it onto the target. ShowAnimation runs the tap coroutine, which dispatches
 * TutorialHandTapFinished to the listeners registered through the IEventDispatcher methods.
 */
using ValleRia.Events;
using ValleRia.Logging;
using System;
using System.Collections;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class TutorialHand : MonoBehaviour, IEventDispatcher
	{
		public enum Orientation
		{
			Left,
			Right
		}

		// Private variables
		private int m_tapAnimLoops = 0;

        private UISprite m_handSprite;
        private UISprite m_tapSprite;

        private Coroutine m_tapCoroutine;
        private bool m_tapping;

        /// <summary>
        /// Captured when a tap animation starts and restored by SetOriginalState.
        /// </summary>
        private Vector3 m_originalPosition;

        private EventDispatcher m_eventDispatcher;

        #region Hand Animation
		
		/// <summary>
		/// Added to the target position; the X part is negated for Left orientation.
		/// </summary>
		private float m_pivotOffsetX;
		private float m_pivotOffsetY;

		/// <summary>
		/// The hand starts at the target shifted by (X, -Y), with X negated for Left, and FadeIn
		/// moves it from there onto the target.
		/// </summary>
		private float m_enterOffsetX;
		private float m_enterOffsetY;
		private float m_enterTime;
		private Interpolation.type m_enterEase;
		private Interpolation.type m_fadeInEase;

		private float m_leaveTime;
		private Interpolation.type m_leaveEase;
		private Interpolation.type m_fadeOutEase;

		/// <summary>
		/// The pivot-adjusted target that FadeIn moves to. SetInitialPosition changes it in place.
		/// </summary>
		private Vector3 m_position;
		private Orientation m_orientation;

		// Over object support
		private string m_overElementID;
		private float m_xOffset;
		private float m_yOffset;

		#endregion

        private int m_currentFrame;


		// Public properties
		public float EnterTime
		{
			get { return m_enterTime; }
		}

		public float LeaveTime
		{
			get { return m_leaveTime; }
		}
		// Unity methods
		void Start()
		{
			SetupReferences();
		}

		// Public methods
		public void Init(Orientation _orientation = Orientation.Right)
        {
			SetupOrientation(_orientation);
			SetupVariables();
			m_tapping = false;
		}

        public void SetupOrientation(Orientation _orientation)
        {
			m_orientation = _orientation;

			// Left mirrors the sprite by setting a negative x scale. Right leaves the current
			// scale as it is.
			if(m_orientation == Orientation.Left)
            {
				transform.localScale = new Vector3(-1, 1, 1);
			}
		}

        private void SetupReferences()
        {
            // Child 0 must hold the hand sprite and child 1 the tap sprite.
            m_handSprite = transform.GetChild(0).GetComponent<UISprite>();
            m_tapSprite = transform.GetChild(1).GetComponent<UISprite>();

            m_eventDispatcher = new EventDispatcher();
        }
        private void SetupVariables()
		{
			m_pivotOffsetX = Vars.i.GetFloat("tutorial_hand_pivot_offset_x");
			m_pivotOffsetY = Vars.i.GetFloat("tutorial_hand_pivot_offset_y");

			m_enterOffsetX = Vars.i.GetFloat("tutorial_hand_enter_offset_x");
			m_enterOffsetY = Vars.i.GetFloat("tutorial_hand_enter_offset_y");
			
			m_enterTime = Vars.i.GetFloat("tutorial_hand_enter_time");
			m_leaveTime = Vars.i.GetFloat("tutorial_hand_leave_time");

			// Ease names are read as strings and turned into Interpolation types.
			m_enterEase = Interpolation.Parse(Vars.i.GetString("tutorial_hand_enter_ease"));
			m_fadeInEase = Interpolation.Parse(Vars.i.GetString("tutorial_hand_fade_in_ease"));

			m_leaveEase = Interpolation.Parse(Vars.i.GetString("tutorial_hand_leave_ease"));
			m_fadeOutEase = Interpolation.Parse(Vars.i.GetString("tutorial_hand_fade_out_ease"));
		}

		public void ShowAnimation(int _loops)
        {
            // A running tap coroutine is stopped before a new one starts, so two loops never set
            // sprite frames at the same time.
            if(m_tapping && m_tapCoroutine != null)
            {
                StopCoroutine(m_tapCoroutine);
            }

			m_tapAnimLoops = _loops;
			ShowTapAnimation();
		}

		public void StopTapAnimation()
        {
			if(m_tapCoroutine != null)
            {
				StopCoroutine(m_tapCoroutine);
            }

            SetOriginalState();
        }

		private void ShowTapAnimation()
		{
            m_originalPosition = transform.localPosition;

			m_tapping = true;

			// An endless loop never reaches its end, so the finished event is sent right away
			// instead of after the last tap.
			if(m_tapAnimLoops <= 0)
            {
				m_tapAnimLoops = int.MaxValue;
                m_tapCoroutine = StartCoroutine(TapAnimation());

                DispatchEvent(new TutorialHandTapFinished(this));
            }
            else
            {
                m_tapCoroutine = StartCoroutine(TapAnimation());
            }
		}

		private IEnumerator TapAnimation()
		{
            // Each loop shows hand frame 2 and tap frames 2 to 4, each for 0.05 s, then resets to
            // frame 1 and waits 1.6 s, so one loop takes 1.8 s. The last loop breaks before the
            // wait, so with 3 loops the event fires after 3.8 s.
            for (int i = 0; i < m_tapAnimLoops; i++)
            {
                m_handSprite.spriteName = "hand-frame_2";
                m_tapSprite.alpha = 1f;

                yield return new WaitForSeconds(0.05f);

                m_tapSprite.spriteName = "tap-frame_2";

                yield return new WaitForSeconds(0.05f);

                m_tapSprite.spriteName = "tap-frame_3";

                yield return new WaitForSeconds(0.05f);

                m_tapSprite.spriteName = "tap-frame_4";

                yield return new WaitForSeconds(0.05f);

                m_handSprite.spriteName = "hand-frame_1";
                m_tapSprite.alpha = 0f;

                m_tapSprite.spriteName = "tap-frame_1";

                if (i == m_tapAnimLoops - 1)
                {
                    break;
                }

                yield return new WaitForSeconds(1.6f);
            }

            // This point is reached only after the last loop, which is what triggers the finished
            // event for counted loops.
            m_tapping = false;

            DispatchEvent(new TutorialHandTapFinished(this));

            yield return null;
		}

        private void SetOriginalState()
        {
            m_handSprite.spriteName = "hand-frame_1";
            m_tapSprite.alpha = 0f;
            m_tapSprite.spriteName = "tap-frame_1";

            // This restores the position captured in ShowTapAnimation.
            transform.localPosition = m_originalPosition;
        }

		// Private methods
		private void TranslateY(Transform _tranform, float _offset)
		{
			Vector3 localPosition = _tranform.localPosition;
			localPosition.y += _offset;
			
			_tranform.localPosition = localPosition;
		}

		public void PositionAt(Vector3 _position)
		{
			// The target is stored first because SetInitialPosition adds the pivot offset to
			// m_position in place.
			m_position = _position;

			SetInitialPosition(_position);
		}

		public float Alpha
		{
			set
			{
				// Alpha is written to the UIPanel on this object, which is looked up on every set.
				GetComponent<UIPanel>().alpha = value;
			}
		}

		public void FadeIn(float _dur = -1)
		{
			// A negative duration keeps the tuned time. A value of zero or more replaces
			// m_enterTime for all later calls.
			if (_dur >= 0)
			{
				m_enterTime = _dur;
			}

			// The move and the fade run together, both over m_enterTime, and the move ends on the
			// pivot-adjusted target.
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_enterTime, m_position), m_enterEase), base.gameObject);
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(this.m_enterTime, 1f), m_fadeInEase), base.gameObject);
		}

		public void FadeOut(float _dur = -1)
		{
			if (_dur >= 0)
			{
				m_leaveTime = _dur;
			}

            // With a leave time of zero the hand is hidden at once, without any tween.
            if (m_leaveTime > 0)
            {
                // ShouldAnimateWhenLeaving returns false, so only the fade plays. The skipped move
                // would reverse the entry offset.
                if (ShouldAnimateWhenLeaving)
                {
                    Vector3 targetOrigin = this.transform.localPosition;
                    targetOrigin.x += (m_orientation == Orientation.Left) ? -this.m_enterOffsetX : this.m_enterOffsetX;
                    targetOrigin.y -= this.m_enterOffsetY;

                    Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(this.m_leaveTime, targetOrigin), this.m_leaveEase), base.gameObject);
                }

                Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(this.m_leaveTime, 0), this.m_fadeOutEase), base.gameObject);
            }
            else
            {
                Alpha = 0f;
            }
		}

		private bool ShouldAnimateWhenLeaving
		{
			get
			{
				return false;
			}
		}

		private void SetInitialPosition(Vector3 _position)
		{
			// Example: pivot (10,5), enter offset (40,30), target (100,200). For Right the target
			// becomes (110,205) and the hand starts at (150,175). For Left the target becomes
			// (90,205) and the hand starts at (50,175).
			float xPivotOffset = (m_orientation == Orientation.Left) ? -m_pivotOffsetX : m_pivotOffsetX;
			float yPivotOffset = m_pivotOffsetY;

			m_position.x += xPivotOffset;
			m_position.y += yPivotOffset;
			
			Vector3 origin = m_position;
			origin.x += (m_orientation == Orientation.Left) ? -m_enterOffsetX : m_enterOffsetX;
			origin.y -= m_enterOffsetY;
			transform.localPosition = origin;
		}

		// Over object
		public void PositionOver(string _overElementID, float _xOffset, float _yOffset, bool _ignoreChildren = false)
		{
			m_overElementID = _overElementID;
			m_xOffset = _xOffset;
			m_yOffset = _yOffset;

			UIRect overElement = null;

            // If no object has that name, GameObject.Find returns null and GetComponent throws.
            // The exception is caught here, and the hand is left where it is.
            try
            {
                overElement = GameObject.Find(_overElementID).GetComponent<UIRect>();
            }
            catch (Exception)
            {
                ValleRia.Logging.Logger.Warning(string.Format("Provided game object with name '{0}' is null. Cannot show tutorial hand over {0}. " +
                                             "One reason could be that the user executed the expected action too fast, which is nothing to worry about. " +
                                             "Otherwise, the element is not in the scene, which should be investigated.", _overElementID), null);
                return;
            }

			// Children are turned off while measuring, so the bounds cover only the element
			// itself. They are turned back on right after.
			if (_ignoreChildren)
			{
				this.SetChildrenActive(overElement.transform, false);
			}

			if (UICamera.mainCamera == null || UICamera.mainCamera.transform == null)
			{
                string message = string.Format( "UICamera.mainCamera is null. Cannot show tutorial hand over '{0}'.", _overElementID );

                ValleRia.Logging.Logger.Error( message, null );

                throw new NullReferenceException( message );
			}

			// Bounds are measured relative to the UI camera's transform, and the hand is
			// positioned in that space.
			var overBounds = NGUIMath.CalculateRelativeWidgetBounds(UICamera.mainCamera.transform, overElement.transform);

			float widthOffsetFix = overBounds.size.x * 0.5f;
			float heightOffsetFix = overBounds.size.y * 0.5f;
			float overWidth = overBounds.size.x;
			float overHeight = overBounds.size.y;

			if (_ignoreChildren)
			{
				this.SetChildrenActive(overElement.transform, true);
			}

			// The offsets are fractions of the element's size, measured from its top-left corner.
			// Example: center (0,0), size (200,100), offsets (0.5,0.5) give (0,0), while offsets
			// (0,0) give (-100,50). z is -1.
			m_position = new Vector3(overBounds.center.x - widthOffsetFix + m_xOffset * overWidth, overBounds.center.y + heightOffsetFix - m_yOffset * overHeight, -1);

			PositionAt(m_position);
		}

		private void SetChildrenActive(Transform _transform, bool _enable)
		{
			for (var i = 0; i < _transform.childCount; ++i)
			{
				_transform.GetChild(i).gameObject.SetActive( _enable );                    
			}
		}

		#region IEventDispatcher implementation

		/// <summary>
		/// These methods forward to the dispatcher created in Start, so they need Start to have
		/// run.
		/// </summary>
		public virtual void AddListener(IEventReceiver _listener)
		{
			m_eventDispatcher.AddListener( _listener );
		}

		public virtual void AddListener(IEventReceiver _listener, int _priority)
		{
			m_eventDispatcher.AddListener( _listener, _priority );
		}

		public virtual void RemoveListener(IEventReceiver _listener)
		{
			m_eventDispatcher.RemoveListener( _listener );
		}

		public virtual bool HasListener(IEventReceiver _listener)
		{
			return m_eventDispatcher.HasListener( _listener );
		}

		public virtual void DispatchEvent(ValleRia.Events.Event _event)
		{
			m_eventDispatcher.DispatchEvent( _event );
		}

		#endregion
	}
}
