/*
 * Enumerates the four star types and the two time modes, timed and untimed.
 */
namespace ZENLALIA
{
    public enum StarType
    {
        Bronze,
        Silver,
        Gold,
        Diamond
    }

    public enum TimeMode
    {
        Timed,
        Untimed
    }

}
