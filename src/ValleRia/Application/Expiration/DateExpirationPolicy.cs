/*
 * Expiration policy that reports expiry once the local clock (DateTime.Now) is strictly later than
 * the date given at construction.
 */
using ValleRia.Utils.Time;


namespace ValleRia.Application.Expiration
{
    public class DateExpirationPolicy : IExpirationPolicy
    {
        private System.DateTime m_expirationDate;
        public DateExpirationPolicy(System.DateTime _expirationDate)
        {
            m_expirationDate = _expirationDate;
        }
        public bool AppHasExpired { get { return System.DateTime.Now > m_expirationDate; } }
    }
}
