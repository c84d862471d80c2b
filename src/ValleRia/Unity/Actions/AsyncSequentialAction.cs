using System;
using System.Linq;
using System.Collections.Generic;

using ValleRia.Actions;

using UnityEngine;

using System.Collections;

namespace ValleRia.Unity.Actions
{
  /// <summary>
  /// A Unity Action that runs a sequence of IActions one after the other.
  /// </summary>
  public class AsyncSequentialAction : AbstractAction
  {
    /// <summary>
    /// Only used to give helper objects unique names, such as AsyncSequentialAction_0 and
    /// AsyncSequentialAction_1.
    /// </summary>
    private static int s_cnt = 0;
    private AsyncSequentialComponent m_component;
    private IList<IAction> m_actions;
    private int m_currentIndex;
    private ActionState m_state = ActionState.NotStarted;

    /// <summary>
    /// Create a new AsyncSequentialAction with the provided list of actions.
    /// </summary>
    /// <param name="_actions">
    /// _actions - The list of actions to execute.
    /// </param>
    public AsyncSequentialAction(IList<IAction> _actions)
    {
      // The list is kept by reference, so Add and outside changes affect the sequence even while
      // it runs.
      m_actions = _actions;
      m_currentIndex = 0;
    }

    /// <summary>
    /// Create a new AsyncSequentialAction with the provided variable length list of actions.
    /// </summary>
    /// <param name="_actions">
    /// _actions - The variable length list of actions.
    /// </param>
    public AsyncSequentialAction(params IAction[] _actions) : this(_actions.ToList())
    {
    }

    /// <summary>
    /// Wraps each plain delegate in a DelegateAction so it can be sequenced like any other IAction.
    /// </summary>
    public AsyncSequentialAction(params Action[] _actions) : this(_actions.ToList().ConvertAll(item => new DelegateAction(item)).ToArray())
    {
    }

    /// <summary>
    /// Create a new AsyncSequentialAction.
    /// </summary>
    public AsyncSequentialAction() : this(new List<IAction>())
    {
    }

    /// <summary>
    /// Add an action to the stack.
    /// </summary>
    /// <param name="_action">
    /// _action - The action to execute.
    /// </param>
    public void Add(IAction _action)
    {
      // Adding during a run extends the sequence, because OnActionComplete rereads Actions.Count
      // after each step.
      m_actions.Add(_action);
    }

    /// <summary>
    /// Reset the state of the action.
    /// </summary>
    public override void Reset()
    {
      base.Reset();
      // Rewinds to the first action so the sequence can run again.
      m_currentIndex = 0;
      m_state = ActionState.NotStarted;
    }

    /// <summary>
    /// Each execution creates its own host GameObject, because this action is not a MonoBehaviour
    /// and cannot start coroutines.
    /// </summary>
    private void CreateComponent()
    {
      GameObject gameObject = new GameObject("AsyncSequentialAction_" + s_cnt++);
      m_component = gameObject.AddComponent<AsyncSequentialComponent>();

      m_component.Setup(OnActionComplete);

      // Keeps the sequence running across scene loads. The object is destroyed explicitly after
      // the last action.
      GameObject.DontDestroyOnLoad(gameObject);
    }

    private void ExecuteNext()
    {
      // An empty sequence finishes at once, without starting a coroutine.
      if (Actions.Count == 0)
      {
        Finish();
        return;
      }

      // The next action is requested only from OnActionComplete, which runs one frame after the
      // previous Execute call.
      IAction currentAction = Actions[m_currentIndex];
      m_component.Execute(currentAction);
    }

    private void OnActionComplete()
    {
      //If we're not the last action...
      if (m_currentIndex < (Actions.Count - 1))
      {
        m_currentIndex++;
        ExecuteNext();
        return;
      }

      // Destroy takes effect after the current frame's update, so this callback returns normally
      // before the host object goes.
      GameObject.Destroy(m_component.gameObject);
      m_state = ActionState.Complete;
      Finish();
    }

    /// <summary>
    /// Execute the action.
    /// </summary>
    protected override void ExecuteNow()
    {
      // The host must exist before ExecuteNext hands it the first action.
      m_state = ActionState.Executing;
      CreateComponent();
      ExecuteNext();
    }

    #region Properties
    /// <summary>
    /// Gets the state of action.
    /// </summary>
    public override ActionState State
    {
      get
      {
        // Tracked by this sequence rather than from each action's own state. An empty list falls
        // back to the base state.
        if (Actions.Count == 0)
        {
          return base.State;
        }

        // NotStarted until executed, Executing until the last action has completed, then
        // Complete.
        if (m_state == ActionState.NotStarted)
        {
          return ActionState.NotStarted;
        }

        if (m_state == ActionState.Executing)
        {
          return ActionState.Executing;
        }

        return ActionState.Complete;
      }
    }

    /// <summary>
    /// Read-only - Returns the list of actions to execute.
    /// </summary>
    private IList<IAction> Actions
    {
      get { return m_actions; }
    }
    #endregion

    #region object Support
    /// <summary>
    /// Return a string representation of the state of this class.
    /// </summary>
    /// <returns>
    /// A string.
    /// </returns>
    public override string ToString()
    {
      // Reads State, so it shows the mapping above.
      return string.Format("[AsyncSequentialAction: State={0} Actions={1}]", State, Actions.Count);
    }
    #endregion
  }

  /// <summary>
  /// The coroutine host created for each run by AsyncSequentialAction. It only holds the completion
  /// callback.
  /// </summary>
  public class AsyncSequentialComponent : MonoBehaviour
  {
    System.Action m_onActionComplete;
    
    #region Functions
    /// <summary>
    /// Set the callback invoked after each action has run.
    /// </summary>
    /// <param name="_onActionComplete">
    /// _onActionComplete - The callback to invoke.
    /// </param>
    public void Setup(System.Action _onActionComplete)
    {
      m_onActionComplete = _onActionComplete;
    }

    /// <summary>
    /// Run the given action in a coroutine.
    /// </summary>
    /// <param name="_action">
    /// _action - The action to execute.
    /// </param>
    public void Execute(IAction _action)
    {
      // Coroutines stop if this object is destroyed or its GameObject is deactivated, and the
      // sequence stops with them.
      StartCoroutine(CallActionAsync(_action));
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Executes the action, then reports completion on the following frame.
    /// </summary>
    IEnumerator CallActionAsync(IAction _action)
    {
      // Completion is reported one frame after Execute returns. The action's own state is not
      // consulted.
      _action.Execute();
      yield return null;

      // Invoked on the main thread inside the coroutine. It may start the next coroutine on this
      // same component.
      m_onActionComplete();
      yield return null;
    }
    #endregion
  }
}
