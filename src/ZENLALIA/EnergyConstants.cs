/*
 * Enumerates the insane activation policies, numbered from 1, and the two insanity levels.
 */
namespace ZENLALIA
{
    public enum InsaneActivationPolicyType
    {
        AllStarsBestRank = 1,
        AllStarsAnyRank,
        ForceTrue
    }

    public enum InsanityLevel
    {
        NormalMode = 0,
        InsaneMode = 1
    }
}
