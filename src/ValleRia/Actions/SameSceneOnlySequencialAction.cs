/*
 * Runs a queue of actions one after another, each starting only when the previous one dispatches
 * ActionComplete. The sequence stops early once the current scene or latest modal panel differs
 * from a snapshot taken at creation or at execution. A 300 ms tick interval polls for such changes
 * and latches an invalid flag, and each step between actions also compares directly before
 * dequeuing. On a detected change the optional clear action is executed and the sequence finishes.
 * Finishing always removes the polling interval.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using ValleRia.Events;
using ValleRia.Scenes;
using ValleRia.Tick;

namespace ValleRia.Actions
{
	/// <summary>
	/// Sequencial action, but aborts upon scene change.
	/// </summary>
	public class SameSceneOnlySequencialAction : AbstractAction
	{
		/// <summary>
		/// Chooses whether the scene and panel snapshot is taken in the constructor or at the start
		/// of ExecuteNow.
		/// </summary>
		public enum InitialSceneCalculationPoint
		{
			OnCreation,
			OnExecution
		}
		
		private ISceneManager m_scenes;
		private IActiveModalPanelProvider m_panels;
		private IScene m_initialScene;
		private string m_initialPanelName;
		private InitialSceneCalculationPoint m_initialPoint;
		private Queue<IAction> m_sequence;
		private IList<IAction> m_originalList;
		private IAction m_clearAction;
		private IAction m_currentAction;
		private bool m_invalidated;
		private TickReceiver m_interval;
		
		public SameSceneOnlySequencialAction(ISceneManager _scenes, InitialSceneCalculationPoint _initialPoint, params IAction[] _actions)
			: this(_scenes, new NOOPModalPanelProvider(), _initialPoint, _actions)
		{
		}
		
		public SameSceneOnlySequencialAction(ISceneManager _scenes, IActiveModalPanelProvider _panels, InitialSceneCalculationPoint _initialPoint, params IAction[] _actions)
		{
			m_scenes = _scenes;
			m_panels = _panels;
			// The original list is kept so Reset can rebuild the queue and so speed changes reach
			// every action, including ones already run.
			m_originalList = _actions.ToList();
			m_initialPoint = _initialPoint;
			m_sequence = new Queue<IAction>(m_originalList);
			
			if (m_initialPoint == InitialSceneCalculationPoint.OnCreation)
			{
				TakeSnapshot();
			}
		}
		
		public static SameSceneOnlySequencialAction WithClearAction(IAction _clearAction, ISceneManager _scenes, InitialSceneCalculationPoint _initialPoint, params IAction[] _actions)
		{
			SameSceneOnlySequencialAction action = new SameSceneOnlySequencialAction(_scenes, _initialPoint, _actions);
			action.SetClearAction(_clearAction);
			
			return action;
		}
		
		public static SameSceneOnlySequencialAction WithClearAction(IAction _clearAction, ISceneManager _scenes, IActiveModalPanelProvider _panels, InitialSceneCalculationPoint _initialPoint, params IAction[] _actions)
		{
			SameSceneOnlySequencialAction action = new SameSceneOnlySequencialAction(_scenes, _panels, _initialPoint, _actions);
			action.SetClearAction(_clearAction);
			
			return action;
		}
		
		public void SetClearAction(IAction _action)
		{
			m_clearAction = _action;
		}
		
		override protected void ExecuteNow()
		{
			if (m_initialPoint == InitialSceneCalculationPoint.OnExecution)
			{
				TakeSnapshot();
			}
			
			StartTrackingChanges();
			CheckExecuteNext();
		}
		
		void StartTrackingChanges()
		{
			m_interval = TickHelper.SetInterval(TimeSpan.FromMilliseconds(300), TrackChanges);
		}
		
		void TakeSnapshot()
		{
			m_initialScene = m_scenes.CurrentScene;
			m_initialPanelName = m_panels.LatestPanelName;
		}
		
		void TrackChanges(float _dt)
		{
			// Once set, the flag stays true even if the scene later returns to the snapshot, so
			// leaving and re-entering the scene during an action still stops the sequence if a
			// poll saw the change.
			if (CurrentScene != m_initialScene || LatestPanel != m_initialPanelName)
			{
				m_invalidated = true;
				
				ClearInterval();
			}
		}
		
		void ClearInterval()
		{
			TickHelper.RemoveReceiver(m_interval);
		}
		
		void DoFinish()
		{
			ClearInterval();
			Finish();
		}
		
		void CheckExecuteNext()
		{
			if (HasMoreActions == false)
			{
				DoFinish();
				return;
			}
			else if (SceneHasChanged == true)
			{
				// The clear action is started but not awaited; the sequence finishes straight
				// after.
				if (m_clearAction != null)
				{
					m_clearAction.Execute();
				}
				
				DoFinish();
				return;
			}
			
			m_currentAction = m_sequence.Dequeue();
			
			// Listening before Execute lets an action that completes synchronously still advance
			// the queue; the next check then runs inside that completion.
			DispatchHelper<ActionComplete>.ListenOnce(m_currentAction, delegate(ActionComplete ev) {
				CheckExecuteNext();
			});
			
			m_currentAction.Execute();
		}
		
		bool HasMoreActions
		{
			get
			{
				return m_sequence.Count > 0;
			}
		}
		
		bool SceneHasChanged
		{
			get
			{
				// The direct comparison catches changes made within the last poll period, before
				// the interval has noticed them.
				return m_invalidated || CurrentScene != m_initialScene || LatestPanel != m_initialPanelName;
			}
		}
		
		IScene CurrentScene
		{
			get
			{
				return m_scenes.CurrentScene;
			}
		}
		
		string LatestPanel
		{
			get
			{
				return m_panels.LatestPanelName;
			}
		}
		
		/// <summary>
		/// Refills the queue from the original list. The snapshot is left as it was; the invalid
		/// flag is cleared.
		/// </summary>
		override public void Reset()
		{
			m_sequence = new Queue<IAction>(m_originalList);
			m_currentAction = null;
			m_invalidated = false;
			
			base.Reset();
		}
		
		override public bool CanAbortWhileExecuting
		{
			get
			{
				return true;
			}
		}
		
		override protected void AbortCustom()
		{
			// Aborts only the action in progress; actions still queued are simply never started.
			m_currentAction.Abort();
		}
		
		override protected void  ApplyNormalSpeed(bool _recursive)
		{
			foreach (IAction action in m_originalList)
			{
				action.SetExecutionSpeed(ExecutionSpeed.Normal, _recursive);
			}
		}

		override protected void  ApplyFastForwardSpeed(bool _recursive)
		{
			foreach (IAction action in m_originalList)
			{
				action.SetExecutionSpeed(ExecutionSpeed.FastForward, _recursive);
			}
		}
	}
}
