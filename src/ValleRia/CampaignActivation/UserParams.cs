/*
 * Marker base for per-request user data; EmptyUserParams carries nothing.
 */
namespace ValleRia.CampaignActivation
{
    public abstract class UserParams
    {
        protected UserParams() {}
    }

    public class EmptyUserParams : UserParams
    {
        public EmptyUserParams() {}
    }
}
