using ValleRia.Application;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.RateApp {
  /// <summary>
  /// Reads and writes rate-prompt state in persistent storage, keyed by the constants below.
  /// </summary>
  public class StorageBasedValueMgr : IUserActionHandler, ICommonValueProvider {
    
    //Key to the ratedversions list (versions of the app that has been rated. see getRatedVersions
    private const string kRatedVersions = "sw_rateapp_versions";

    //Key to the disabledRateVersions list (versions of the app that has turned off rate reminders. 
    private const string kDisableRateVersions = "sw_rateapp_disable_versions";

    //Key to the remind later date key
    private const string kRemindLaterDate =  "sw_rateapp_remind_later_date";

    //Key to the last prompt date key
    private const string kLastPromptDate =  "sw_rateapp_last_prompt_date";

    //Key to the total number of prompts made regardless of the fact if action was taken by user
    private const string kTotalPrompts = "sw_rateapp_total_prompts";

    //Key to last rate date that a user made
    private const string kLastRateDate =  "sw_rateapp_last_rate_date";

    //Key to last reminder date, which tells us if user has manually periodically asked the app to remind him 
    private const string kLastReminderDate =  "sw_rateapp_last_reminder_date";

    //Key to significance score topped by custom significant event actions
    private const string kSignificancePoints = "sw_rateapp_significance_points";


    private IPersistentStorage m_storage;
    private IVersionProvider m_versionProvider;
    public StorageBasedValueMgr(IPersistentStorage _storage, IVersionProvider _versionProvider) {
      m_storage = _storage;
      m_versionProvider = _versionProvider;
    }

    public IList<string> GetRatedVersions() {
      return GetStringListFromStorage(kRatedVersions);
    }

    public IList<string> GetRateDisabledVersions() {
      return GetStringListFromStorage(kDisableRateVersions);
    }

    public DateTime GetLastPromptDate() {
      return GetDateFromStorage(kLastPromptDate);
    }

    public int GetTotalPrompts() {
      return GetIntFromStorage(kTotalPrompts, 0);
    }

    public DateTime GetLastReminderDate() {
      return GetDateFromStorage(kLastReminderDate);
    }

    public DateTime GetLastRateDate() {
      return GetDateFromStorage(kLastRateDate);
    }

    public int GetTotalSignificanceOfCustomEvents() {
      return GetIntFromStorage(kSignificancePoints, 0);
    }

    /// <summary>
    /// Lists are stored as one comma-joined string, so a version containing a comma would split
    /// into two entries.
    /// </summary>
    private IList<string> GetStringListFromStorage(string _storageKey) {
      string storageString = m_storage.Get<string>(_storageKey, null);
      // A missing key gives a fresh empty list, so callers may add to the result without a null
      // check.
      if(storageString == null) {
        return new List<string>();
      }
      // A stored empty string would split into one empty entry, not an empty list.
      return new List<string>(storageString.Split(','));
    }

    private DateTime GetDateFromStorage(string _storageKey) {
      // A missing date is read as timestamp 0 and converted like any other value.
      long timestamp = m_storage.Get<long>(_storageKey, 0L);
      return DateUtils.dateFromUNIXTimestamp(timestamp);
    }

    private int GetIntFromStorage(string _storageKey, int _default) {
      return m_storage.Get<int>(_storageKey, _default);
    }

    public void HandleUserPromptedToRateApp() {
      long last_prompt_timestamp = DateUtils.GetUNIXTimestamp();
      m_storage.Set(kLastPromptDate, last_prompt_timestamp);

      // Read, increment and write are separate steps, so two calls at once could both store the
      // same count.
      int newValue = GetTotalPrompts();
      newValue++;
      m_storage.Set(kTotalPrompts, newValue);
    }

    public void HandleUserAskedForReminder() {
      long lastReminderTimestamp = DateUtils.GetUNIXTimestamp();
      m_storage.Set(kLastReminderDate, lastReminderTimestamp);
    }

    public void HandleUserDisabledReminders() {
      // The cast relies on the getter always building a List; any other IList would give null
      // here.
      List<string> disabledVersions = GetRateDisabledVersions() as List<string>;
      // Adds without a duplicate check, so repeated calls store the same version again.
      disabledVersions.Add(m_versionProvider.GetBundleVersion());
      m_storage.Set(kDisableRateVersions, String.Join(",",disabledVersions.ToArray()));
    }

    public void HandleUserDidRateApp() {
      // Same rule as above: the getter must keep returning a List.
      List<string> ratedVersions = GetRatedVersions() as List<string>;
      ratedVersions.Add(m_versionProvider.GetBundleVersion());
      // Writing the version first keeps the rated mark even if the date write that follows fails.
      m_storage.Set(kRatedVersions, String.Join(",", ratedVersions.ToArray()));
      long lastRateTimeStamp = DateUtils.GetUNIXTimestamp();
      m_storage.Set(kLastRateDate, lastRateTimeStamp);
    }

    /// <summary>
    /// Call this function when a significant event happens in the app
    /// </summary>
    /// <param name="_significance">positive number to add significance to app</param>
    public void HandleUserDidCompleteSignificantEvent(int _significance) {
      int significance = m_storage.Get<int>(kSignificancePoints, 0);
      // Nothing checks the sign or overflow; a negative argument lowers the score.
      significance += _significance;
      m_storage.Set(kSignificancePoints,significance);
    }

    public void ResetSignificantEventScore() {
      m_storage.Set(kSignificancePoints,0);
    }
  }
}
