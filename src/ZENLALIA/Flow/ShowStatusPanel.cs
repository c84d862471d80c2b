using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action instantites an instance of <see cref="StatusPanel"/> and calls <see cref="StatusPanel.Initialize"/>
  /// </summary>
  public class ShowStatusPanel : AbstractAction
  {
    private StatusPanelFactory m_panelFactory;

    public ShowStatusPanel(StatusPanelFactory _panelFactory)
    {
      m_panelFactory = _panelFactory;
    }

    /// <summary>
    /// Sealed so subclasses cannot change the flow; the panel always gets options built from false,
    /// and the action finishes at once.
    /// </summary>
    protected sealed override void ExecuteNow()
    {
      StatusPanel panel = m_panelFactory.Create();
      panel.Initialize(new StatusPanelOptions(false));
      Finish();
    }
  }
}
