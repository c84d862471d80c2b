/*
 * Turns a serialized ad configuration string into per-placement settings and applies them. The
 * string alternates placement IDs and parameter blocks separated by "#". Each block holds
 * key/value pairs split on "|" and ":", and the "networks" value lists networks separated by ","
 * with optional "$" odds. StandardAdConfigProvider parses once in its constructor. UpdatePlacement
 * then copies only the parsed keys onto a placement, and GetSupportedNetworks returns the network
 * list or a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Ads;
using ValleRia.Logging;
using ValleRia.Utils.String;

namespace ZENLALIA {
	public class NetworkOdds {
		public readonly string NetworkID;
		public readonly float Odds;

		public NetworkOdds(string _networkID, float _odds) {
			NetworkID = _networkID;
			Odds = _odds;
		}

		public override string ToString() {
			return string.Format("[NetworkOdds Network: {0}, Odds: {1}]", NetworkID, Odds);
		}
	}

	public class ExtendedAdPlacementConfig {
		/// <summary>
		/// Keys that parsed without an exception, in input order; ApplyParam copies only these, so
		/// unlisted settings keep the placement's own values.
		/// </summary>
		public readonly IList<string> ModifiedParams;
		/// <summary>
		/// Null when the block had no parsable "networks" entry.
		/// </summary>
		public readonly IList<NetworkOdds> Networks;
		public readonly AdPlacementConfig Config;
		public ExtendedAdPlacementConfig(IList<string> _modifiedParams, AdPlacementConfig _config, IList<NetworkOdds> _networks) {
			ModifiedParams = _modifiedParams;
			Networks = _networks;
			Config = _config;
		}

		public override string ToString () {
			return string.Format ("[ExtendedAdPlacementConfig ModifiedParams: {0}, Config: {1}, Networks: {2}]", 
				StringUtils.Join(ModifiedParams, ", "), 
				Config, 
				Networks != null ? StringUtils.Join(Networks, ", ") : string.Empty);
		}
	}

	public static class StandardAdConfigParser {
		public static IDictionary<string, ExtendedAdPlacementConfig> ParseFullConfig(string _serialized) {
			IDictionary<string, ExtendedAdPlacementConfig> map = new Dictionary<string, ExtendedAdPlacementConfig>();

			// For example, "MainMenu#display_odds:0.5#TokenReward#max_retries:2" gives four
			// entries, read as two placement/config pairs.
			var listOfConfigs = _serialized.Split("#", StringSplitOptions.RemoveEmptyEntries).ToList();

			if (listOfConfigs.Count % 2 == 1) {
				Logger.Error("Invalid format for ad config serialized string. Non-complete pairs of adPlacement/config. Str: " + _serialized);
			}

			// An odd count only logs an error, and the loop stops before the unpaired last entry,
			// so with three entries only entries 0 and 1 are used. A repeated placement ID
			// overwrites the earlier one.
			for (var i = 0; i + 1 < listOfConfigs.Count; i += 2) {
				var placement = listOfConfigs[i];
				var config = listOfConfigs[i + 1];

				try {
					var parsedConfig = ParsePlacementConfig(placement, config);
					map[placement] = parsedConfig;
				} catch (Exception e) {
					Logger.Error("Error while trying to parse config params: " + config + " for ad placement: " + placement + "Error: " + e.Message);
				}
			}
			return map;
		}
		
		public static ExtendedAdPlacementConfig ParsePlacementConfig(string _placementID, string _serialized) {
			var config = new AdPlacementConfig(true);
			var listOfParams = _serialized.Split("|", ":", StringSplitOptions.RemoveEmptyEntries).Select(_arr => _arr.ToList()).ToList();
			var modifiedKeys = new List<string>();

			IList<NetworkOdds> networks = null;
			foreach (var paramPair in listOfParams) {
				// These two reads sit outside the try, so a pair lacking a value throws out of
				// this method and ParseFullConfig drops the whole placement.
				var key = paramPair[0];
				var valueStr = paramPair[1];
				try {
					if (key == "networks") {
						networks = ParseNetworkList(valueStr);
					} else {
						ApplyValue(config, key, valueStr);
					}
					// Reached only when parsing succeeded, so a bad value stays out of
					// ModifiedParams; an unknown key only logs in ApplyValue and is still listed.
					modifiedKeys.Add(key);
				} catch(Exception e) {
					Logger.Error("Handled Error while trying to apply config param'" + key + "' --> " + valueStr + " for ad placement: " + _placementID + ". Param value will not be applied. Error: " + e.Message);
				}
			}
			return new ExtendedAdPlacementConfig(modifiedKeys, config, networks);
		}

		private static IList<NetworkOdds> ParseNetworkList(string _serialized) {
			var networkList = new List<NetworkOdds>();
			var listOfNetworkNames = _serialized.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
			foreach (var networkStr in listOfNetworkNames) {
				string networkName;
				float networkOdds = 1;
				// For example, "unity_ads$0.5" gives odds 0.5 and a bare "unity_ads" keeps odds 1;
				// with more than two "$" parts the odds also stay 1.
				var networkParams = networkStr.Split("$", StringSplitOptions.RemoveEmptyEntries).ToList();
				networkName = networkParams[0];

				if (networkParams.Count == 2) {
					// Convert.ToSingle parses with the current culture and throws on malformed
					// text, which discards the whole networks entry.
					networkOdds = Convert.ToSingle(networkParams[1]);
				}
				networkList.Add(new NetworkOdds(networkName, networkOdds));
			}
			return networkList;
		}

		private static void ApplyValue(AdPlacementConfig _config, string _param, string _valueStr) {
			switch (_param) {
				// Never reached from ParsePlacementConfig, which handles "networks" before calling
				// here.
				case "networks":{
					break;
				}
				case "display_odds": {
					_config.displayOdds = Convert.ToSingle(_valueStr);
					break;
				}
				case "initial_skips": {
					_config.initialSkips = Convert.ToInt32(_valueStr);
					break;
				}
				case "max_per_session": {
					// The Int16 conversion throws OverflowException outside -32768 to 32767, so
					// such a value is dropped.
					_config.maxPerSession = Convert.ToInt16(_valueStr);
					break;
				}
				case "max_retries": {
					_config.maxRetries = Convert.ToInt32(_valueStr);
					break;
				}
				case "initial_delay_min": {
					_config.initialDelay = TimeSpan.FromMinutes(Convert.ToDouble(_valueStr));
					break;
				}
				case "initial_delay_sec": {
					// The minute and second keys write the same field, so when both appear the
					// later one in the block wins.
					_config.initialDelay = TimeSpan.FromSeconds(Convert.ToDouble(_valueStr));
					break;
				}
				case "min_delay_min": {
					_config.minDelay = TimeSpan.FromMinutes(Convert.ToDouble(_valueStr));
					break;
				}
				case "min_delay_sec": {
					_config.minDelay = TimeSpan.FromSeconds(Convert.ToDouble(_valueStr));
					break;
				}
				case "min_session": {
					_config.minSession = Convert.ToInt32(_valueStr);
					break;
				}
				case "skips_between_display": {
					_config.skipsBetweenDisplay = Convert.ToInt32(_valueStr);
					break;
				}
				default: {
					Logger.Error("Cannot apply value, unknown key: " + _param);
					break;
				}
			}
		}
	}

	public class StandardAdConfigProvider {
		private IDictionary<string,ExtendedAdPlacementConfig> m_configsByPlacement;

		public StandardAdConfigProvider(string _serializedConfig) {
			m_configsByPlacement = StandardAdConfigParser.ParseFullConfig(_serializedConfig);
		}

		/// <summary>
		/// Returns the configured list only for a placement whose block parsed a networks entry,
		/// and otherwise the fallback. For configs built by the parser, a non-null Networks always
		/// comes with "networks" in ModifiedParams, so the loop returns on it.
		/// </summary>
		public IList<NetworkOdds> GetSupportedNetworks(StandardAdPlacement _placement, params NetworkOdds[] _fallback) {
			var cfg = GetConfig(_placement.PlacementID);
			if (cfg == null) {
				return _fallback.ToList();
			}
			if (cfg.Networks == null) {
				// Returns the params array itself rather than a copy, unlike the other fallback
				// returns.
				return _fallback;
			}
			foreach (var param in cfg.ModifiedParams) {
				if (param == "networks") {
					return cfg.Networks;
				}
			}

			return _fallback.ToList();
		}

		public IList<NetworkOdds> GetSupportedNetworks(StandardAdPlacement _placement, params string[] _fallback) {
			// Each fallback name gets odds 1.
			return GetSupportedNetworks(_placement, _fallback.ToList().ConvertAll(item => new NetworkOdds(item, 1)).ToArray());
		}


		/// <summary>
		/// Placements without a parsed block are left untouched.
		/// </summary>
		public void UpdatePlacement(StandardAdPlacement _placement) {
			var cfg = GetConfig(_placement.PlacementID);
			if (cfg == null) {
				return;
			}
			Logger.Debug($"Updating ad placement info for {_placement.PlacementID} with: {cfg}");
			foreach (var paramID in cfg.ModifiedParams) {
				ApplyParam(paramID, cfg.Config, _placement);
			}
		}

		

		private void ApplyParam(string _paramID, AdPlacementConfig _config, StandardAdPlacement _placement) {
			switch(_paramID) {
				case "display_odds" : {
					_placement.DisplayOdds = _config.displayOdds;
					break;
				}
				case "initial_skips":
				{
					_placement.InitialSkips = _config.initialSkips;
					break;
				}
				case "max_per_session":
				{
					_placement.MaxPerSession = _config.maxPerSession;
					break;
				}
				case "max_retries":
				{
					_placement.MaxRetries = _config.maxRetries;
					break;
				}
				case "min_delay_min":
				case "min_delay_sec":
				{
					_placement.MinDelay = _config.minDelay;
					break;
				}
				case "initial_delay_min":
				case "initial_delay_sec":
				{
					_placement.InitialDelay = _config.initialDelay;
					break;
				}
				case "min_session":
				{
					_placement.MinSession = _config.minSession;
					break;
				}
				case "skips_between_display":
				{
					_placement.SkipsBetweenDisplay = _config.skipsBetweenDisplay;
					break;
				}
			}
		}

		private ExtendedAdPlacementConfig GetConfig(string _placementID) {
			ExtendedAdPlacementConfig cfg;
			if (!m_configsByPlacement.TryGetValue(_placementID, out cfg)) {
				return null;
			}
			return cfg;
		}
	}
}
