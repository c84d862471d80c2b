/*
 * Converts between perk settings and the comma-separated strings used in resource contexts, and
 * splits resource names into perk id and rank. Parsing text throws ArgumentException on an unknown
 * word. Turning an enum into text gives an empty string for a value with no name, and because the
 * split on read drops empty entries, such a value simply vanishes on a round trip. ParseModes and
 * SerializeModes do the splitting and joining, and each mode type supplies a pair of overloaded
 * converters.
 */
namespace ZENLALIA.Perks
{
  using ValleRia.Utils;
  using ValleRia.Utils.String;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public static class PerkUtils
  {
    public static IList<MistakeSaveGameMode> ParseMistakeSaveGameModes(string _serialized)
    {
      // Empty entries are dropped, so "normal,,insane" gives Regular and Insane, and an empty
      // string gives an empty list. Any other word throws in GetMistakeSaveGameMode.
      IEnumerable<string> items = StringUtils.Split(_serialized, ",", StringSplitOptions.RemoveEmptyEntries);
      return items.ToList().ConvertAll<MistakeSaveGameMode>(GetMistakeSaveGameMode);
    }
    public static MistakeSaveGameMode GetMistakeSaveGameMode(string _mode)
    {
      if (_mode == "normal")
      {
        return MistakeSaveGameMode.Regular;
      }
      else if (_mode == "insane")
      {
        return MistakeSaveGameMode.Insane;
      }
      throw new ArgumentException("Invalid game mode for mistake-save: " + _mode);
    }
    public static MistakeSaveType GetMistakeSaveType(string _type)
    {
      if (_type == "first")
      {
        return MistakeSaveType.First;
      }
      else if (_type == "all")
      {
        return MistakeSaveType.All;
      }
      throw new ArgumentException("Invalid save type for mistake-save: " + _type);
    }
    /// <summary>
    /// This overload reverses the string overload above, and a value with no branch gives an empty
    /// string.
    /// </summary>
    public static string GetMistakeSaveGameMode(MistakeSaveGameMode _mode)
    {
      switch (_mode)
      {
        case MistakeSaveGameMode.Regular:
          return "normal";
        case MistakeSaveGameMode.Insane:
          return "insane";
        default:
          return string.Empty;
      }
    }
    public static string GetMistakeSaveType(MistakeSaveType _type)
    {
      switch (_type)
      {
        case MistakeSaveType.First:
          return "first";
        case MistakeSaveType.All:
          return "all";
        default:
          return string.Empty;
      }
    }
    /// <summary>
    /// "quick_game,daily_boost" with ConvertPlaySessionMode gives QuickGame then DailyBoost. One
    /// unknown entry makes the whole call throw.
    /// </summary>
    public static IList<T> ParseModes<T>(string _serialized, Func<string, T> _converter)
    {
      IEnumerable<string> items = StringUtils.Split(_serialized, ",", StringSplitOptions.RemoveEmptyEntries);
      return items.ToList().ConvertAll<T>(item => _converter.Invoke(item));
    }
    /// <summary>
    /// Timed and Untimed give "timed,untimed". An empty list gives an empty string.
    /// </summary>
    public static string SerializeModes<T>(IList<T> _modes, Func<T, string> _converter)
    {
      List<string> items = new List<string>();
      foreach (T item in _modes)
      {
        items.Add(_converter.Invoke(item));
      }
      return string.Join(",", items.ToArray());
    }
    public static IList<PlaySessionMode> ParsePlaySessionModes(string _serialized)
    {
      return ParseModes<PlaySessionMode>(_serialized, ConvertPlaySessionMode);
    }
    public static string SerializePlaySessionModes(IList<PlaySessionMode> _modes)
    {
      return SerializeModes<PlaySessionMode>(_modes, ConvertPlaySessionMode);
    }
    public static IList<EnergyConsumptionMode> ParseEnergyModes(string _serialized)
    {
      return ParseModes<EnergyConsumptionMode>(_serialized, ConvertEnergyMode);
    }
    public static string SerializeEnergyModes(IList<EnergyConsumptionMode> _modes)
    {
      return SerializeModes<EnergyConsumptionMode>(_modes, ConvertEnergyMode);
    }
    public static IList<TimeMode> ParseTimeModes(string _serialized)
    {
      return ParseModes<TimeMode>(_serialized, ConvertTimeMode);
    }
    public static string SerializeTimeModes(IList<TimeMode> _modes)
    {
      return SerializeModes<TimeMode>(_modes, ConvertTimeMode);
    }
    /// <summary>
    /// The string and enum overloads share a name. Each call site picks one through the delegate
    /// type it expects, so ParseModes receives this direction and SerializeModes the reverse.
    /// </summary>
    private static PlaySessionMode ConvertPlaySessionMode(string _mode)
    {
      if (_mode == "quick_game")
      {
        return PlaySessionMode.QuickGame;
      }
      else if (_mode == "daily_boost")
      {
        return PlaySessionMode.DailyBoost;
      }
      else if (_mode == "custom_workout")
      {
        return PlaySessionMode.CustomWorkout;
      }
      throw new ArgumentException("Invalid play session mode name: " + _mode);
    }
    private static string ConvertPlaySessionMode(PlaySessionMode _mode)
    {
      switch (_mode)
      {
        case PlaySessionMode.QuickGame:
          return "quick_game";
        case PlaySessionMode.DailyBoost:
          return "daily_boost";
        case PlaySessionMode.CustomWorkout:
          return "custom_workout";
        default:
          return string.Empty;
      }
    }
    private static EnergyConsumptionMode ConvertEnergyMode(string _mode)
    {
      switch (_mode)
      {
        case "free":
          return EnergyConsumptionMode.EnergyFree;
        case "consumed":
          return EnergyConsumptionMode.EnergyConsuming;
        default:
          throw new ArgumentException("Invalid energy mode name: " + _mode);
      }
    }
    private static string ConvertEnergyMode(EnergyConsumptionMode _mode)
    {
      switch (_mode)
      {
        case EnergyConsumptionMode.EnergyFree:
          return "free";
        case EnergyConsumptionMode.EnergyConsuming:
          return "consumed";
        default:
          return string.Empty;
      }
    }
    private static TimeMode ConvertTimeMode(string _mode)
    {
      switch (_mode)
      {
        case "timed":
          return TimeMode.Timed;
        case "untimed":
          return TimeMode.Untimed;
        default:
          throw new ArgumentException("Invalid time mode name: " + _mode);
      }
    }
    private static string ConvertTimeMode(TimeMode _mode)
    {
      switch (_mode)
      {
        case TimeMode.Timed:
          return "timed";
        case TimeMode.Untimed:
          return "untimed";
        default:
          return string.Empty;
      }
    }
    /// <summary>
    /// Only the first two underscore-separated pieces count. "Speed_3" gives (Speed, 3) and "Speed"
    /// gives (Speed, 1). "A_B_2" throws because Convert.ToInt32 gets B. "_3" splits into one piece,
    /// since empty entries are dropped, so it is kept whole with rank 1.
    /// </summary>
    public static IPair<string, int> ParseNameAndRank(string _resourceName)
    {
      List<string> items = StringUtils.Split(_resourceName, "_", StringSplitOptions.RemoveEmptyEntries).ToList();
      if (items.Count < 2)
      {
        return new ValleRia.Utils.Pair<string, int>(_resourceName, 1);
      }
      return new ValleRia.Utils.Pair<string, int>(items[0], Convert.ToInt32(items[1]));
    }
    public static string GetPerkNameByRank(string _perkID, int _rank)
    {
      // This reverses ParseNameAndRank for ids without underscores: (Speed, 2) gives Speed_2.
      return _perkID + "_" + _rank;
    }
    public static RandomUseCalcResult GetRandomUseResult(bool _wasActivated)
    {
      if (_wasActivated)
      {
        return RandomUseCalcResult.Allowed;
      }
      return RandomUseCalcResult.Blocked;
    }
    /// <summary>
    /// Groups the entries by perk id and writes each perk as id#effectType:result, with perks
    /// separated by |. For example, perk P with effects a (Allowed) and b (Blocked) gives
    /// P#a:allowed,b:blocked. Perk order follows the dictionary's enumeration, and effect order
    /// within a perk follows the input.
    /// </summary>
    public static string SerializeRandomUseList(IList<PerkEffectRandomUse> _list)
    {
      List<string> perkItems = new List<string>();
      Dictionary<string, IList<PerkEffectRandomUse>> perkToItemsMap = new Dictionary<string, IList<PerkEffectRandomUse>>();
      foreach (PerkEffectRandomUse item in _list)
      {
        IList<PerkEffectRandomUse> curList;
        if (!perkToItemsMap.TryGetValue(item.PerkID, out curList))
        {
          curList = new List<PerkEffectRandomUse>();
          perkToItemsMap[item.PerkID] = curList;
        }
        curList.Add(item);
      }
      foreach (var pair in perkToItemsMap)
      {
        string perkID = pair.Key;
        IList<PerkEffectRandomUse> randomUseList = pair.Value;
        List<string> effectSerializationList = randomUseList.ToList().ConvertAll(item => string.Format("{0}:{1}", item.Effect.EffectType, item.RandomUseResult.ToString().ToLowerInvariant()));
        perkItems.Add(string.Format("{0}#{1}", perkID, string.Join(",", effectSerializationList.ToArray())));
      }
      return string.Join("|", perkItems.ToArray());
    }

    public static string GetPetbotName(string _perkID)
    {
      // Builds the key petbot_<id>_name and returns the text that TextManager translates for it.
      return TextManager.Translate(string.Format("petbot_{0}_name", _perkID));
    }
  }
}
