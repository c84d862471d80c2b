/// <summary>
/// Gives the availability text that a shop item shows; null means no label.
/// </summary>
public interface IAvailabilityLabelProvider
{
    string Text { get; }
}
