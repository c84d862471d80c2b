/*
 * Connects a game-over policy to the model and to two audiences. A private listener forwards each
 * SimpleModelEvent from the model dispatcher to the policy, and the policy's own events come back
 * through notify. Policy outcomes become a GameOverEvent with a GameOverReason. Like UpdateMoves
 * and UpdateTime, that event is sent both to an internal dispatcher and to this object's
 * listeners. Requests such as adding time or moves pass straight to the policy, and Destroy undoes
 * both subscriptions and destroys the policy.
 */
using System;
using ValleRia.Events;
using ZENLALIA.Model.Events;
using ZENLALIA.History;
using ZENLALIA.Events;

namespace ZENLALIA
{
	public class GamePolicyLiaison : EventDispatcher, IEventTwoWayComm, IPolicyRelatedRequestHandler
	{
		private IEventDispatcher m_internalDispatcher;
		private IGameOverPolicy m_policy;
		private LiasonListener m_listenerHelper;

		public GamePolicyLiaison (IGameOverPolicy _policy, IEventDispatcher _internalDispatcher, IEventDispatcher _modelDispatcher)
		{
			m_policy = _policy;
			m_internalDispatcher = _internalDispatcher;
			m_policy.AddListener (this);

			m_listenerHelper = new LiasonListener(this,_modelDispatcher);
		}

		public void Destroy() {
			m_policy.RemoveListener(this);
			m_policy.Destroy();
			m_listenerHelper.Destroy();
		}

		public void HandleModelEvent (ModelEvent _event)
		{
			m_policy.HandleModelEvent (_event);
		}

		// RELATED TO GAMEOVER

		void HandleTimeIsUp ()
		{
			DispatchInternalExternal (new GameOverEvent (GameOverReason.TimeIsUp));
		}

		void HandleCountdownMilestoneReached ()
		{
			// A countdown milestone ends no game. It only stops synchronization on a shared
			// singleton and dispatches nothing.
			Brimenex.Core.Luminus.Instance.StopSynchronization();
		}

		void HandleMovesOver ()
		{
			DispatchInternalExternal (new GameOverEvent (GameOverReason.MovesAreOver));
		}

        void HandleInsaneWrongAnswer()
        {
            DispatchInternalExternal(new GameOverEvent(GameOverReason.InsaneWrongAnswer));
        }

		void HandleGameOverPolicyEvent (GameOverPolicyEvent _event)
		{
			if (_event.EventID == GameOverPolicyEvent.Type.CountdownReachedZero) {
				HandleTimeIsUp ();
			} else if (_event.EventID == GameOverPolicyEvent.Type.CountdownMilestoneReached) {
				HandleCountdownMilestoneReached ();
			} else if (_event.EventID == GameOverPolicyEvent.Type.MovesOver) {
				HandleMovesOver ();
			} else if (_event.EventID == GameOverPolicyEvent.Type.InsaneWrongAnswer)
            {
                HandleInsaneWrongAnswer();
            }
		}


		// REQUEST HANDLING
		public bool HandleRequest (IPolicyRelatedRequest _request)
		{
			return m_policy.HandleRequest (_request);
		}

		private void DispatchInternalEvent (Event _event)
		{
			m_internalDispatcher.DispatchEvent (_event);
		}

		private void DispatchInternalExternal (Event _event)
		{
			// The same event object goes to the internal dispatcher first and then to this
			// object's listeners.
			m_internalDispatcher.DispatchEvent(_event);
			DispatchEvent(_event);
		}

		//Relaying of external/internal
		public void notify (Event _event)
		{
			// Policy events of any other type are dropped.
			if (_event.type == GameOverPolicyEvent.EVENT_ID) {
				HandleGameOverPolicyEvent (_event as GameOverPolicyEvent);
			} else if (_event.type == "UpdateMoves") {
				DispatchInternalExternal (_event);
			} else if (_event.type == "UpdateTime") {
				DispatchInternalExternal (_event);
			}
		}
		
		public override string ToString ()
		{
			return string.Format ("[GamePolicyLiaison: Base={0}", base.ToString ());
		}

		//Class for transparently listening ModelEvents til destroyed.
		private class LiasonListener : IEventReceiver
		{
			private GamePolicyLiaison m_liaison;
			private IEventDispatcher m_modelDispatcher;

			/// <summary>
			/// Kept as a separate receiver so the liaison's own notify sees only policy events. It
			/// subscribes here with priority int.MinValue and unsubscribes in Destroy.
			/// </summary>
			public LiasonListener(GamePolicyLiaison _liaison, IEventDispatcher _modelDispatcher) {
				m_modelDispatcher = _modelDispatcher;
				m_liaison = _liaison;
				m_modelDispatcher.AddListener(this,int.MinValue);
			}

			public void Destroy() {
				m_modelDispatcher.RemoveListener(this);
			}

			public void notify (Event _event)
			{
				if (_event.type == "SimpleModelEvent") {
					m_liaison.HandleModelEvent(_event as ModelEvent);
				}
			}
		}
	}
}
