/// <summary>
/// Handless all things relating sequential light actions
/// </summary>
public class LightSequencer {
    /// <summary>
    /// Holds no state and does no work.
    /// </summary>
    public LightSequencer() {
    }
}
