/*
 * Reads a user's game state and runtime environment variables from a response. ParseUserState
 * takes the "game_state" object, builds a BasicState from its "state" entries via ParseResource,
 * and adds the modified date and version when present. ParseEnvironmentVariables stringifies every
 * entry of "runtime_environment". TransactionResponseParser also calls ParseUserState, so changes
 * here affect both responses.
 */
using System;
using System.Collections.Generic;

using TinyJSON;
using Brimenex.State;
using Brimenex.ThirdParty.TinyJSON;
using ValleRia.Utils.Date;

namespace Brimenex.Servercomm.Json
{
    public class UserStateResponseParser : BasicResponseParser
    {
        private const string StateDateModified = "modified";
        private const string StateVersion = "version";
        private const string StateKey = "state";
        private const string ResourceCount = "count";
        private const string UserData = "user_data";

        private const string GameStateKey = "game_state";
        private const string RuntimeEnvironmentKey = "runtime_environment";

        public UserStateResponseParser()
            : base()
        {  }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            // The state and the variables are parsed independently, so either may be null while
            // the other is filled.
            return new ServerResponseUserState(ParseStatus(_data) , ParseUserState(_data), ParseEnvironmentVariables(_data));
        }

        public UserState ParseUserState(ProxyObject _data)
        {
            // Each missing or non-object layer returns null rather than throwing.
            if(_data == null) { return null; }
            if(!_data.HasKey(GameStateKey)) { return null; }
            ProxyObject gameStateContainer = _data.GetValue(GameStateKey) as ProxyObject;
            if(gameStateContainer == null) { return null; }

            // A null BasicState is still wrapped, so the UserState may exist with no resources.
            BasicState state = ParseBasicState(gameStateContainer);

            UserState userState = new UserState(state);
            // "modified" is treated as a UNIX timestamp and "version" as an int; both are
            // optional.
            if(gameStateContainer.HasKey(StateDateModified)) { userState.SetDateModified( DateUtils.dateFromUNIXTimestamp((long) gameStateContainer.GetValue(StateDateModified))); }
            if(gameStateContainer.HasKey(StateVersion)) { userState.SetVersion((int)gameStateContainer.GetValue(StateVersion)); }

            return userState;
        }

        public BasicState ParseBasicState(ProxyObject _data)
        {
            if(_data == null) { return null; }
            if(!_data.HasKey(StateKey)) { return null; }
            ProxyObject stateContainer = _data.GetValue(StateKey) as ProxyObject;
            if(stateContainer == null) { return null; }

            // Each key of "state" is a resource name and its value is an object with the
            // resource's details.
            BasicState state = new BasicState();
            foreach(var entry in stateContainer)
            {
                UserResourceSnip userRes = ParseResource(entry.Key, entry.Value as ProxyObject);
                // One null resource discards the whole state rather than returning a partial one.
                if(userRes == null) { return null; }
                state.AddResource(userRes);
            }

            return state;
        }

        protected UserResourceSnip ParseResource(string _resourceName, ProxyObject _data)
        {
            // A resource without "count" starts at 0.
            int resourceCount = 0;
            if(_data.HasKey(ResourceCount)) { resourceCount = (int)_data.GetValue(ResourceCount); }

            UserResourceSnip userRes = new UserResourceSnip(_resourceName, resourceCount);

            // "user_data" is optional; without it, or when it is not an object, the snip carries
            // only name and count.
            if(!_data.HasKey(UserData)) { return userRes; }
            ProxyObject userData = _data.GetValue(UserData) as ProxyObject;
            if(userData == null) { return userRes; }
            foreach(var data in userData)
            {
                // Convert turns numeric text into an int or float, and anything else stays a
                // string.
                userRes.AddUserData(data.Key, data.Value.Convert());
            }

            return userRes;
        }

        protected Dictionary<string, string> ParseEnvironmentVariables(ProxyObject _data)
        {
            // Returns null, not an empty dictionary, when the section is absent or not an object.
            if(_data == null) { return null; }
            if(!_data.HasKey(RuntimeEnvironmentKey)) { return null; }
            ProxyObject environmentContainer = _data.GetValue(RuntimeEnvironmentKey) as ProxyObject;
            if(environmentContainer == null) { return null; }

            Dictionary<string, string> variables = new Dictionary<string, string>();
            foreach(var entry in environmentContainer)
            {
                // Every value is stored as its string form, whatever its JSON type.
                variables.Add(entry.Key, entry.Value.ToString());
            }

            return variables;
        }
    }
}
