/// <summary>
/// Fills the tooltip text with the "accuracy" variable, passing "0.0" as fallback.
/// </summary>
public class AccuracyTemplate : SingleValueTemplate
{
    public AccuracyTemplate() : base("accuracy", "0.0") { }

}
