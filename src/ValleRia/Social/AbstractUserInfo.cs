/*
 * Empty abstract base for extra user data that LocalUser.AddInfo accepts.
 */
namespace ValleRia.Social {
    public abstract class AbstractUserInfo {
        protected AbstractUserInfo() {}
    }
}
