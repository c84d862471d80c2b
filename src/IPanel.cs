/// <summary>
/// Panel With metadata.
/// </summary>
public interface IPanel
{

    /// <summary>
    /// Gets the panel identifier.
    /// </summary>
    /// <value>The panel identifier.</value>
    string PanelID
    {
        // Getter only, so callers can read the panel ID but cannot reassign it here.
        get;
    }

    /// <summary>
    /// Close the specified panel.
    /// </summary>
    /// <param name="_referrer">From: referrer</param>
    void Close(string _referrer);
}
