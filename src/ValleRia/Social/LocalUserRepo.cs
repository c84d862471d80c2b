/*
 * String-keyed collection of LocalUser instances, adding no behavior of its own.
 */
using ValleRia.Collections;

namespace ValleRia.Social {
    public class LocalUserRepo : CollectionByStringID<LocalUser> {
        public LocalUserRepo() {}
    }
}
