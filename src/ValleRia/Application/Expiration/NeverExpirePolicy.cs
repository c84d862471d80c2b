/*
 * Expiration policy whose check returns false on every call.
 */
namespace ValleRia.Application.Expiration
{
    public class NeverExpirePolicy : IExpirationPolicy
    {
        public NeverExpirePolicy() { }
        public bool AppHasExpired { get { return false; } }
    }
}
