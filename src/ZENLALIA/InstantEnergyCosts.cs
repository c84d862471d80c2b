/*
 * Declares nominal and real energy cost providers with identical signatures. As separate types,
 * neither can stand in for the other.
 */
namespace ZENLALIA
{
    public interface INominalEnergyCostProvider
    {
        int GetEneryCostForSession(PlaySessionMode _mode, System.Collections.Generic.IList<string> _games);
    }

    public interface IRealEnergyCostProvider
    {
        int GetEneryCostForSession(PlaySessionMode _mode, System.Collections.Generic.IList<string> _games);
    }
}
