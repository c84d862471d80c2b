/*
 * Date helpers for converting between DateTime and whole seconds since the 1970 epoch, in
 * local-kind and UTC-kind forms. They also compute start-of-day values and lists of preceding
 * days. A remaining-time calculation falls back to elapsed time when the last access is too far
 * from the current clock.
 */
using System;
using System.Collections.Generic;
using ValleRia.Utils.Time;

namespace ValleRia.Utils.Date
{
    public static class DateUtils
    {
        public static DateTime getUNIXEpoch()
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
        }

        public static DateTime getUNIXEpochUTC()
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }

        public static long GetUNIXTimestamp()
        {
            return GetUNIXTimestamp(DateTime.Now);
        }

        public static long GetUNIXTimestampUTC()
        {
            return GetUNIXTimestampUTC(DateTime.UtcNow);
        }

        /// <summary>
        /// DateTime subtraction compares ticks and ignores Kind, and the cast truncates toward
        /// zero. For example, 90.7 seconds after the epoch gives 90.
        /// </summary>
        public static long GetUNIXTimestamp(this DateTime _datetime)
        {
            return (long)(_datetime - getUNIXEpoch()).TotalSeconds;
        }

        public static long GetUNIXTimestampUTC(this DateTime _datetime)
        {
            return (long)(_datetime - getUNIXEpochUTC()).TotalSeconds;
        }

        public static DateTime dateFromUNIXTimestamp(this long _timestamp)
        {
            return getUNIXEpoch().AddSeconds(_timestamp);
        }

        public static DateTime dateFromUNIXTimestampUTC(this long _timestamp)
        {
            return getUNIXEpochUTC().AddSeconds(_timestamp);
        }

        public static long GetStartOfDayTimestamp(DateTime _date)
        {
            DateTime startDate = GetStartOfDay(_date);
            // Return timestamp in seconds
            return Convert.ToInt64(startDate.GetUNIXTimestamp());
        }

        public static DateTime GetStartOfDay(DateTime _date)
        {
            // Keeps the Kind of the input, so a UTC date maps to UTC midnight.
            return new DateTime(_date.Year, _date.Month, _date.Day, 0, 0, 0, _date.Kind);
        }

        /// <summary>
        /// Returns _numDays + 1 midnights, oldest first, ending with the day of _date. For example,
        /// a Wednesday at 15:30 with _numDays 2 gives Monday, Tuesday and Wednesday at 00:00, and a
        /// count of zero or less gives only the Wednesday.
        /// </summary>
        public static IList<DateTime> GetPreviousDateTimes (DateTime _date, int _numDays)
        {
            IList<DateTime> previousDates = new List<DateTime>();

            for (int i = _numDays; i >= 1; i--) {
                previousDates.Add(GetStartOfDay(_date.AddDays(-i)));
            }

            previousDates.Add(GetStartOfDay(_date));

            return previousDates;
        }

        public static IList<string> GetPreviousDaysOfWeek (DateTime _date, int _numDays)
        {
            IList<DateTime> previousDateTimes = GetPreviousDateTimes(_date, _numDays);
            IList<string> previousDaysOfWeek = new List<string>();

            foreach (var x in previousDateTimes) {
                previousDaysOfWeek.Add(x.DayOfWeek.ToString());
            }

            return previousDaysOfWeek;
        }

        /// <summary>
        /// If the last access is more than _trustClientDuration from now in either direction, the
        /// result is the expiration's distance from the last access minus the time elapsed since
        /// _timeZero; otherwise it is expiration minus now. For example, expiration 12:00, last
        /// access 10:00, now 11:00 and time zero 10:45 give 2h - 15m = 1h45m, while a last access
        /// at 10:50 gives 1h.
        /// </summary>
        public static TimeSpan TimeToExpiration(DateTime _expirationDate, ILastAccessProvider _lastAccessProvider, DateTime _timeZero, TimeSpan _trustClientDuration)
        {
            DateTime now = DateTime.UtcNow;

            TimeSpan timeFromAccessToExpiration = _expirationDate - _lastAccessProvider.LastAccessUTC;
            if(Math.Abs((_lastAccessProvider.LastAccessUTC - now).TotalMinutes) > Math.Abs(_trustClientDuration.TotalMinutes))
            {
                return timeFromAccessToExpiration - (now - _timeZero);
            }
            else
            {
                return _expirationDate - now;
            }
        }

        public static TimeSpan TimeToExpiration(DateTime _expirationDate, ILastAccessProvider _lastAccessProvider, DateTime _timeZero)
        {
            return DateUtils.TimeToExpiration(_expirationDate, _lastAccessProvider, _timeZero, TimeSpan.FromMinutes(30));
        }
    }
}
