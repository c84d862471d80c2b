/*
 * Times named, nested profiling sections against the wall clock and reports each event to a
 * handler that can be swapped. Sections must be opened and closed in stack order. OpenSection
 * stamps a start time and a step mark, then pushes the name. Step queries measure from the step
 * mark and then move it. CloseSection reports the total and forgets the section. All state is
 * static and shared by the whole process. The default handler does nothing, while the logging
 * handler indents each report by nesting depth.
 */
using System;
using System.Collections.Generic;
using ValleRia.Logging;


namespace ValleRia.Utils.Profiling
{
    public static class Profiler
    {
      
        /// <summary>
        /// Start time of each open section, used for the total duration and as the record of which
        /// sections exist.
        /// </summary>
        private static Dictionary<string, DateTime> s_cumulativeTimes;
        /// <summary>
        /// Last step mark of each open section; every step query resets it.
        /// </summary>
        private static Dictionary<string, DateTime> s_stepTimes;
        /// <summary>
        /// Open section names in opening order; CloseSection accepts only the last entry.
        /// </summary>
        private static List<string> s_openSections;

        private static IProfilerEventHandler s_handler;

        static Profiler()
        {
            s_cumulativeTimes = new Dictionary<string, DateTime>();
            s_stepTimes = new Dictionary<string, DateTime>();
            s_openSections = new List<string>();

            s_handler = new NOOPProfilerEventHandler();
          
        }

        public static void SetHandler(IProfilerEventHandler _handler)
        {
            s_handler = _handler;
        }

        public static void OpenSection(string _sectionName)
        {
            // Names are unique while open, so reopening a section that is still open is refused
            // and it keeps its first start time.
            if (s_cumulativeTimes.ContainsKey(_sectionName))
            {
                Logger.Warning("Profiling section '" + _sectionName + "' already exist. Won't open new. Make sure you have closed it if it is complete.");
                return;
            }

            s_cumulativeTimes[_sectionName] = DateTime.Now;
            s_stepTimes[_sectionName] = DateTime.Now;
            s_openSections.Add(_sectionName);

            s_handler.OnSectionOpened(_sectionName, TotalOpenSections);
        }


        public static TimeSpan GetDuration(string _sectionName)
        {
            DateTime start;
            if (!s_cumulativeTimes.TryGetValue(_sectionName, out start))
            {
                Logger.Warning("Profiling section '" + _sectionName + "' does not exist.Duration will return as -1ms.");
                // A missing section yields -1 ms and the handler is not notified.
                return TimeSpan.FromMilliseconds(-1);
            }

            DateTime current = DateTime.Now;
            TimeSpan duration = current - start;

            s_handler.OnDurationQueried(_sectionName, TotalOpenSections, duration);



            return duration;
        }


        public static TimeSpan GetLastStepDuration(string _sectionName, string _stepID = null)
        {
            DateTime start;
            if (!s_stepTimes.TryGetValue(_sectionName, out start))
            {
                Logger.Warning("Profiling section '" + _sectionName + "' does not exist.Duration will return as -1ms.");
                var invaid = TimeSpan.FromMilliseconds(-1);
                // Unlike GetDuration, a missing section still reaches the handler, with the -1 ms
                // value.
                s_handler.OnStepDurationQueried(_sectionName, _stepID, TotalOpenSections, invaid);
                return invaid;
            }

            DateTime current = DateTime.Now;
            // Moving the mark to now makes consecutive calls measure back-to-back intervals: steps
            // queried 10 ms and 25 ms after opening report 10 and 15.
            s_stepTimes[_sectionName] = current;

            TimeSpan duration = current - start;

            s_handler.OnStepDurationQueried(_sectionName, _stepID, TotalOpenSections, duration);
            return duration;
        }

        /// <summary>
        /// The total section duration, not the step duration.
        /// </summary>
        public static double GetDurationMS(string _sectionName)
        {
            return GetDuration(_sectionName).TotalMilliseconds;
        }


        /// <summary>
        /// The step duration; it advances the step mark.
        /// </summary>
        public static double GetLastStepDurationMS(string _sectionName, string _stepID = null)
        {
            return GetLastStepDuration(_sectionName, _stepID).TotalMilliseconds;
        }

        public static void CloseSection(string _sectionName)
        {

            if (s_openSections.Count == 0)
            {
                Logger.Error("No open profiling sections exist right now. Cannot close '" + _sectionName + "'.");
                return;
            }

            // Sections must close in reverse opening order; with A then B open, closing A logs an
            // error and leaves both open.
            if (!IsSectionLastOpen(_sectionName))
            {
                Logger.Error("Cannot close section' " + _sectionName + "', because it was not last in the hierarchy. You have to close '" + s_openSections[s_openSections.Count - 1] + "' first.");
                return;
            }


            if (!s_cumulativeTimes.ContainsKey(_sectionName))
            {
                Logger.Error("Profiling section '" + _sectionName + "' does not exist, so there is nothing to close.");
                return;
            }

            // GetDuration fires OnDurationQueried before OnSectionClosed. The open count passed
            // here still includes this section, so its close reports the same depth as its open
            // did.
            s_handler.OnSectionClosed(_sectionName, TotalOpenSections, GetDuration(_sectionName));

            s_cumulativeTimes.Remove(_sectionName);
            s_stepTimes.Remove(_sectionName);
            // List.Remove drops the first match, which is this section, because open names are
            // unique.
            s_openSections.Remove(_sectionName);

        }


        public static bool SectionExists(string _sectionName)
        {
            return s_cumulativeTimes.ContainsKey(_sectionName);
        }

        /// <summary>
        /// Equals the current nesting depth; handlers receive it so they can indent their output.
        /// </summary>
        public static int TotalOpenSections { get { return s_openSections.Count; } }

        public static bool IsSectionLastOpen(string _sectionName)
        {
            if (s_openSections.Count == 0)
            {
                return false;
            }

            return s_openSections[s_openSections.Count - 1] == _sectionName;
        }


    }

    public class NOOPProfilerEventHandler : IProfilerEventHandler
    {

        public NOOPProfilerEventHandler()
        {

        }

        public void OnSectionOpened(string _section, int _totalOpen) { }
        public void OnStepDurationQueried(string _section , string _stepID, int _totalOpen, TimeSpan _dur) { }
        public void OnDurationQueried(string _section, int _totalOpen, TimeSpan _dur) { }
        public void OnSectionClosed(string _section, int _totalOpen, TimeSpan _totalDur) { }
    }

    /**
     * Logs profiler section reports with LogLevel of this handler.
     */
    public class LoggingProfilerEventHandler : IProfilerEventHandler
    {

        LogLevel m_logLevel;

        public LoggingProfilerEventHandler(LogLevel _logLevel)
        {
            m_logLevel = _logLevel;
        }


        public void OnSectionOpened(string _section, int _totalOpen)
        {
            Log("<section id='" + _section + "'>",_totalOpen);
        }

        public void OnStepDurationQueried(string _msg, string _stepID, int _totalOpen, TimeSpan _dur)
        {
            Log(" - Step duration for '" + _msg + ": " + _stepID + "' --> " + _dur.TotalMilliseconds + " ms", _totalOpen);
        }

        public void OnDurationQueried(string _section, int _totalOpen, TimeSpan _dur)
        {
           
        }

        public void OnSectionClosed(string _section, int _totalOpen, TimeSpan _totalDur)
        {
            Log("</section> ('" + _section + "') total dur --> " + _totalDur.TotalMilliseconds + " ms", _totalOpen);

        }


        private void Log(string _msg, int _totalOpen)
        {
            // Indents four spaces per level below the outermost, so a section opened while two are
            // open gets 4 spaces; Math.Max keeps a zero count from going negative.
            Logger.Log(m_logLevel, new string(' ', Math.Max(0, (_totalOpen - 1) * 4)) + _msg);
        }

    }

}
