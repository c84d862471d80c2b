/*
 * Expiration policy that reports the application as expired on every check.
 */
using ValleRia.Utils.Time;


namespace ValleRia.Application.Expiration
{
    public class AlwaysExpiredPolicy : IExpirationPolicy
    {
        public AlwaysExpiredPolicy() { }
        public bool AppHasExpired { get { return true; } }
    }
}
