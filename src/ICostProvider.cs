/// <summary>
/// Gives the cost label that a shop item shows.
/// </summary>
public interface ICostProvider
{
    ShopLabelData Cost { get; }
}
