using System.Collections.Generic;

/// <summary>
/// Summary for panel-related events.
/// </summary>
public abstract class AbstractPanelEvent : ValleRia.Events.Event {

	//------------------------------------------------------------------//
	// MEMBERS															//
	//------------------------------------------------------------------//
	/// <summary>
	/// ID of the panel that has been opened or closed.
	/// </summary>
	public readonly string PanelID;

	/// <summary>
	/// List of open panels ordered by layer.
	/// </summary>
	public readonly IList<string> OpenPanels;

	//------------------------------------------------------------------//
	// GENERIC METHODS													//
	//------------------------------------------------------------------//
	/// <summary>
	/// Constructor taking the event ID and the new state of the panel affected.
	/// </summary>
	/// <param name="_eventID">Event ID, to be specified by the children classes.</param>
	/// <param name="_panelID">The panel that has been opened or closed.</param>
	/// <param name="_openPanels">List of all open popups (including the one that has been opened/closed) ordered by layer.</param>
	public AbstractPanelEvent(string _eventID, string _panelID, IList<string> _openPanels) : base(_eventID) {
		PanelID = _panelID;
		// The list is stored by reference, not copied, so later changes by the caller show up in
		// this event.
		OpenPanels = _openPanels;
	}

	//------------------------------------------------------------------//
	// GETTERS															//
	//------------------------------------------------------------------//
	/// <summary>
	/// The ID of the last panel oppened.
	/// </summary>
	public string LastOpenPanel {
		// The last entry is the top layer; an empty list gives null instead of throwing.
		get { return OpenPanels.Count > 0 ? OpenPanels[OpenPanels.Count - 1] : null; }
	}

	/// <summary>
	/// The total number of open panels.
	/// </summary>
	public int TotalOpenPanels {
		// Reads the live count of the shared list, so it can change after the event is raised.
		get { return OpenPanels.Count; }
	}
}
