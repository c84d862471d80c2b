/// <summary>
/// Gives the title text that a shop item shows.
/// </summary>
public interface ITitleLabelProvider
{
    string Text { get; }
}
