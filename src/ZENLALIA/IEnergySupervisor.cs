using ValleRia.Events;

namespace ZENLALIA
{
    /// <summary>
    /// Turns the player's resource changes into energy refills and grants, and tells its
    /// listeners about them.
    /// </summary>
    public interface IEnergySupervisor : IEventDispatcher
    {
    }
}
