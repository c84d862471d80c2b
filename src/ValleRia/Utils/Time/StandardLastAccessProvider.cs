/*
 * Reports the current UTC clock time as the last access on every read.
 */
namespace ValleRia.Utils.Time
{
    public class StandardLastAccessProvider : ILastAccessProvider
    {
        public StandardLastAccessProvider()
        {
        }
        public System.DateTime LastAccessUTC { get { return System.DateTime.UtcNow; } }
    }
}
