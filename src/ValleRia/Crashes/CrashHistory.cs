/*
 * Keeps the list of recorded crashes and persists it under STORAGE_KEY as one delimited string.
 * The constructor loads the saved string, and each AddCrash or Clear rewrites the whole serialized
 * list. Serialize and Unserialize are public and static, so the text format can be produced or
 * parsed without an instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;

namespace ValleRia.Crashes
{
    public class CrashHistory : ICrashHistory
    {
        public const string STORAGE_KEY = "sw_crash_history";
        
        /// <summary>
        /// Separate crashes in a serialized form of the history by DELIMITER_OUTTER...
        /// </summary>
        private const string DELIMITER_INNER = "‡‡";
        /// <summary>
        /// ...and split a crash in its component field by DELIMITER_INNER
        /// </summary>
        private const string DELIMITER_OUTTER = "††";

        private IList<CrashInfo> m_crashes;
        private IPersistentStorage m_storage;

        public CrashHistory(IPersistentStorage _storage)
        {
            m_storage = _storage;
            m_crashes = new List<CrashInfo>();
            // Load replaces the list just created. A missing key reads as an empty string and
            // gives an empty history.
            Load();
        }

        public void AddCrash(CrashInfo _info)
        {
            m_crashes.Add(_info);
            Save();
        }

        public void Clear()
        {
            m_crashes.Clear();
            Save();
        }

        public bool DidAppCrashOnSession(int _sessionID)
        {
            if(m_crashes.Count == 0)
            {
                return false;
            }
            // Linear scan that returns true as soon as any recorded crash has this session ID.
            foreach(CrashInfo info in m_crashes)
            {
                if(info.SessionID == _sessionID)
                {
                    return true;
                }
            }
            return false;
        }

        public bool DidAppCrashOnVersion(string _version)
        {
            if(m_crashes.Count == 0)
            {
                return false;
            }
            foreach(CrashInfo info in m_crashes)
            {
                if(info.Version == _version)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the internal list itself, so edits made through it are not written to storage
        /// until the next AddCrash or Clear.
        /// </summary>
        public IList<CrashInfo> History
        {
            get { return m_crashes; }
        }

        private void Save()
        {
            m_storage.Set(STORAGE_KEY, CrashHistory.Serialize(m_crashes));
        }

        private void Load()
        {
            m_crashes = CrashHistory.Unserialize(m_storage.Get(STORAGE_KEY, string.Empty));
        }        

        #region persisence methods (public, static)

        public static string Serialize(IList<CrashInfo> _crashes)
        {
            IList<string> serializedCrashes = new List<string>();

            // Each crash becomes five fields in a fixed order, joined by DELIMITER_INNER. For
            // example, session 3, version "1.2", timestamp 100, message "boom" and stacktrace "at
            // X" give "3‡‡1.2‡‡100‡‡boom‡‡at X". The crashes are then joined by DELIMITER_OUTTER.
            foreach(CrashInfo info in _crashes){
                IList<string> fields = new List<string>()
                {
                    info.SessionID.ToString(),
                    info.Version,
                    info.Date.GetUNIXTimestamp().ToString(),
                    info.Message,
                    info.Stacktrace
                };
                serializedCrashes.Add(string.Join(DELIMITER_INNER, fields.ToArray()));
            }

            return string.Join(DELIMITER_OUTTER, serializedCrashes.ToArray());
        }

        public static IList<CrashInfo> Unserialize(string _serialized)
        {
            IList<CrashInfo> crashes = new List<CrashInfo>();
            if(string.IsNullOrEmpty(_serialized))
            {
                return crashes; //empty list
            }

            string[] temps;

            // Each piece must hold the five fields written by Serialize. A session or timestamp
            // field that is not a number makes the conversion throw FormatException.
            temps = _serialized.Split(new string[]{DELIMITER_OUTTER}, StringSplitOptions.None);

            IList<string> serializedCrashes = new List<string>(temps);
            foreach(string serializedCrash in serializedCrashes)
            {
                temps = serializedCrash.Split(new string[]{DELIMITER_INNER}, StringSplitOptions.None);

                int sessionID = Convert.ToInt32(temps[0]);
                string version = temps[1];
                // The date is rebuilt from the local-kind epoch, so a loaded date has
                // DateTimeKind.Local and the saved tick count truncated to whole seconds.
                DateTime date = Convert.ToInt64(temps[2]).dateFromUNIXTimestamp();
                string message = temps[3];
                string stacktrace = temps[4];
                crashes.Add(new CrashInfo(sessionID, version, date, message, stacktrace));
            }

            return crashes;
        }

        #endregion

    } // class CrashHistory
} // namespace ValleRia.Crashes
