/*
 * Stores the user state from a "UserStateChange" event under "get_game_state", wrapped in an OK
 * response together with a snapshot of the runtime environment variables taken when the event is
 * cached. Other events give null and go on to the next writer.
 */
namespace Brimenex.Offline.CacheUpdaters
{
    using System.Collections.Generic;
    using ValleRia.Cache;
    using ValleRia.Events;
    using ValleRia.Serialization;
    using Brimenex.Events;
    using Brimenex.Servercomm;
    using Brimenex.State;

    public class UserStateWriter : ValleriaCacheWriter
    {
        private IRuntimeEnvMgr m_runtimeEnvironment;

        public UserStateWriter(
            CacheCoordinator _cache,
            ISerializer _serializer,
            IRuntimeEnvMgr _runtimeEnvironment)
            : base(_cache, _serializer)
        {
            m_runtimeEnvironment = _runtimeEnvironment;
        }

        #region implemented abstract members of ValleriaCacheWriter

        protected override string GetKey()
        {
            return "get_game_state";
        }

        protected override ISerializable GetObject(Event _ev)
        {
            if (_ev.type != "UserStateChange")
            {
                return null;
            }

            // The event's type string must match its class, because the as-cast result is used
            // directly.
            var ev = _ev as UserStateChange;
            var userState = new ServerResponseUserState(ServerResponseStatus.OK,
                                ev.UserState,
                                GetEnvironment());

            return userState;
        }

        #endregion

        /// <summary>
        /// Copies every runtime variable into a new dictionary, so the response keeps the values
        /// read at this moment; it returns null when no environment was supplied. Keys from
        /// GetAllVarKeys must be unique, because Dictionary.Add throws on a duplicate.
        /// </summary>
        protected IDictionary<string, string> GetEnvironment()
        {
            if (m_runtimeEnvironment == null)
            {
                return null;
            }

            var result = new Dictionary<string, string>();
            foreach (var key in m_runtimeEnvironment.GetAllVarKeys())
            {
                result.Add(key, m_runtimeEnvironment.GetVar(key));
            }

            return result;
        }
    }
}
