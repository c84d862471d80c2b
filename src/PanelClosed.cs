/// <summary>
/// Custom panel event.
/// </summary>
public class PanelClosed : AbstractPanelEvent {

    //------------------------------------------------------------------//
    // CONSTANTS														//
    //------------------------------------------------------------------//

    /// <summary>
    /// Event ID.
    /// </summary>
    public const string EVENT_ID = "PanelClosed";

    //------------------------------------------------------------------//
    // GENERIC METHODS													//
    //------------------------------------------------------------------//
    /// <summary>
    /// Constructor with a panel.
    /// </summary>
    /// <param name="_panelID">The panel that has been closed.</param>
    public PanelClosed(string _panelID, System.Collections.Generic.IList<string> _openPanels) : base(EVENT_ID, _panelID, _openPanels) {
    }
}
