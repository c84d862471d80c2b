/*
 * Enumerates three limit policies: Inclusive, NotInclusive and None.
 */
namespace ZENLALIA.Migration
{

    public enum VersionLimitPolicy
    {
        Inclusive,
        NotInclusive,
        None 
    }
}
