using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
	/// <para>
	/// Fires a DefineSceneButtonAttributesEvent with the given actions
	///
	/// These actions will be performed when the back or forward button
	/// are pressed 
	/// </para>
	/// 
	/// @see ZENLALIA.Flow.DefineSceneButtonAttributesEvent
	/// @see ZENLALIA.UI.SceneShell
	/// @see ZENLALIA.UI.SceneButtonStateHelper
	public class SetSceneButtonAttributesActions : AbstractAction
	{
		private IAction m_backTextAction;
		private IAction m_forwardTextAction;
	
		public SetSceneButtonAttributesActions(IAction _backTextAction, IAction _forwardTextAction)
		{
			m_backTextAction = _backTextAction;
			m_forwardTextAction = _forwardTextAction;
		}
		
		/// <summary>
		/// With no back action given, the back button does nothing.
		/// </summary>
		public SetSceneButtonAttributesActions(IAction _forwardTextAction)
			: this(new NullAction(), _forwardTextAction)
		{}
		
		protected override void ExecuteNow()
		{
			DispatchEvent(new DefineSceneButtonAttributesEvent(m_backTextAction, m_forwardTextAction));
			Finish();
		}
	}
	
	/// <para>
	/// Event fired to let the active scene know that we want to
	/// define the ending actions for Back and Forward buttons
	/// 
	/// @see ZENLALIA.UI.SceneShell
	/// @see ZENLALIA.Flow.SetSceneButtonAttributesActions
	/// </para>
	public class DefineSceneButtonAttributesEvent : Event
	{	
		public const string EVENT_ID = "DefineSceneButtonAttr";
		
		private IAction m_backTextAction;
		private IAction m_forwardTextAction;
	
		public DefineSceneButtonAttributesEvent(IAction _backTextAction, IAction _forwardTextAction)
			: base(EVENT_ID)
		{
			m_backTextAction = _backTextAction;
			m_forwardTextAction = _forwardTextAction;
		}
	
		public IAction BackTextAction
		{
			get { return m_backTextAction; }
		}
	
		public IAction ForwardTextAction
		{
			get { return m_forwardTextAction; }
		}
		}
}
