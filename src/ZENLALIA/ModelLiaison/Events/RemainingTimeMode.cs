/*
 * Enumerates three remaining-time modes: Normal, Warning and Critical.
 */
namespace ZENLALIA.ModelLiaison.Events
{
    public enum RemainingTimeMode
    {
        Normal,
        Warning,
        Critical
    }
}
