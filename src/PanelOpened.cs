/// <summary>
/// Custom panel event.
/// </summary>
public class PanelOpened : AbstractPanelEvent {

    //------------------------------------------------------------------//
    // CONSTANTS														//
    //------------------------------------------------------------------//
    public const string EVENT_ID = "PanelOpened";

    //------------------------------------------------------------------//
    // GENERIC METHODS													//
    //------------------------------------------------------------------//
    /// <summary>
    /// Constructor with a panel.
    /// </summary>
    /// <param name="_panelID">The panel that has been opened.</param>
    public PanelOpened(string _panelID, System.Collections.Generic.IList<string> _openPanels) : base(EVENT_ID, _panelID, _openPanels) {
    }
}
