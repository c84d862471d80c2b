/*
 * Reads the settings shared by every perk context from a JSON object and applies them to an effect
 * context. Parsers build their specific context first, then pass it with the raw object to
 * CheckAddCommon. CheckAddCommon sets the random-use odds, then the play session, energy and time
 * mode lists, in that order. Odds are only set when an "odds" key exists, and each mode list falls
 * back to the full list of modes when its key is absent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Servercomm.Json;
using ValleRia.Utils.String;

namespace ZENLALIA.Perks
{
    public static class ContextHelper
    {
        /// <summary>
        /// Returns the same context it was given, so a parser can build, add the shared settings
        /// and return in one expression.
        /// </summary>
        public static Brimenex.Resources.AbstractResourceContextInfo CheckAddCommon(AbstractEffectContext _context, ProxyObject _parent)
        {
            CheckAddOdds(_context, _parent);
            CheckAddPlaySessionModes(_context, _parent);
            CheckAddEnergyModes(_context, _parent);
            CheckAddTimeModes(_context, _parent);
            return _context;
        }

        private static Brimenex.Resources.AbstractResourceContextInfo CheckAddOdds(AbstractEffectContext _context, ProxyObject _parent)
        {
            // With no "odds" key this is null, and the context's current filter is left as it is.
            var filter = ParseOdds(_parent);
            if (filter != null)
            {
                _context.SetRandomUseFilter(filter);
            }
            return _context;
        }

        private static Brimenex.Resources.AbstractResourceContextInfo CheckAddPlaySessionModes(AbstractEffectContext _context, ProxyObject _parent)
        {
            _context.SetPlaySessionModes(ParsePlaySessionModes(_parent));
            return _context;
        }

        private static Brimenex.Resources.AbstractResourceContextInfo CheckAddEnergyModes(AbstractEffectContext _context, ProxyObject _parent)
        {
            _context.SetEnergyModes(ParseEnergyModes(_parent));
            return _context;
        }

        private static Brimenex.Resources.AbstractResourceContextInfo CheckAddTimeModes(AbstractEffectContext _context, ProxyObject _parent)
        {
            _context.SetTimeModes(ParseTimeModes(_parent));
            return _context;
        }

        public static IRandomUseFilter ParseOdds(ProxyObject _parent)
        {
            if (!_parent.HasKey("odds"))
            {
                return null;
            }

            var oddsString = _parent["odds"].ToString();
            // Odds are pipe-separated numbers with empty entries dropped, so "0.5||0.25" becomes
            // [0.5, 0.25]; index 0 is the entry a plain CheckPass uses.
            return new RandomUseFilter(oddsString.Split<float>("|", StringSplitOptions.RemoveEmptyEntries).ToList());
        }

        public static IList<T> ParseModes<T>(ProxyObject _parent, string _entryKey, IList<T> _allModes, Func<string, IList<T>> _parser)
        {
            // A missing key means no restriction, so every mode in _allModes applies.
            if (!_parent.HasKey(_entryKey))
            {
                return _allModes;
            }

            var gameModesString = _parent.GetValue(_entryKey).ToString();
            return _parser.Invoke(gameModesString);
        }

        public static IList<PlaySessionMode> ParsePlaySessionModes(ProxyObject _parent)
        {
            return ParseModes(_parent, "play_session_modes", ZENLALIAConsts.AllPlaySessionModes, PerkUtils.ParsePlaySessionModes);
        }

        public static IList<EnergyConsumptionMode> ParseEnergyModes(ProxyObject _parent)
        {
            return ParseModes(_parent, "energy_modes", ZENLALIAConsts.AllEnergyModes, PerkUtils.ParseEnergyModes);
        }

        public static IList<TimeMode> ParseTimeModes(ProxyObject _parent)
        {
            return ParseModes(_parent, "time_modes", ZENLALIAConsts.AllTimeModes, PerkUtils.ParseTimeModes);
        }

        /// <summary>
        /// Reports a missing required key under the given trait; every parser shown returns null
        /// right after calling this.
        /// </summary>
        public static void LogMissingField(string _missingNode, string _trait)
        {
            ValleRia.Logging.Logger.Error("Missing node " + _missingNode + " inside context " + _trait, null);
        }

    }
}
