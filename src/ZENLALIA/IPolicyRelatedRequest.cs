namespace ZENLALIA
{
    /// <summary>
    /// A request sent to the game-over policies (more time, more moves, finish the time).
    /// </summary>
    public interface IPolicyRelatedRequest
    {
    }
}
