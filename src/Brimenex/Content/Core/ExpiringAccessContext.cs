/*
 * Grants access to a list of features for a span of time, given either as a fixed duration or as a
 * start and expiration date. Duration resolves the span from whichever was given, AllInfo turns
 * every feature into an ExpiringAccessInfo with that span, and GetSerializationData writes either
 * "duration" or the two dates, never both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using ValleRia.Serialization;
using ValleRia.Collections;
using Brimenex.ExpiringAccess;
using ValleRia.Utils.Date;

namespace Brimenex.Content.Core
{
    public class ExpiringAccessContext : AbstractResourceContextInfo
    {
        private IList<string> m_features;
        private TimeSpan m_duration = TimeSpan.Zero;
        /// <summary>
        /// Field initializers run at construction, so a context built from a duration still gets
        /// dates 730 days either side of its creation time; together these span 1460 days.
        /// </summary>
        private DateTime m_startDate = DateTime.UtcNow - TimeSpan.FromDays(365*2f);
        private DateTime m_expirationDate = DateTime.UtcNow + TimeSpan.FromDays(365*2f);

        /// <summary>
        /// TimeSpan.FromHours takes the float as a double, so 1.5 hours becomes a 90-minute
        /// duration.
        /// </summary>
        public ExpiringAccessContext(IList<string> _features, float _durationHours) : this(_features, TimeSpan.FromHours(_durationHours))
        {
        }

        /// <summary>
        /// m_duration stays zero here, which makes Duration and serialization use the dates.
        /// </summary>
        public ExpiringAccessContext(IList<string> _features, DateTime _startDate, DateTime _expirationDate) : base(new ResourceTrait(ContextConsts.kTraitExpiringAccess))
        {
            m_features = _features;
            m_startDate = _startDate;
            m_expirationDate = _expirationDate;
        }

        public ExpiringAccessContext(IList<string> _features, TimeSpan _duration) : base(new ResourceTrait(ContextConsts.kTraitExpiringAccess))
        {
            m_features = _features;
            m_duration = _duration;
        }

        public IList<string> Features
        {
            get { return m_features; }
        }

        public DateTime StartDate
        {
            get { return m_startDate; }
        }

        public DateTime ExpirationDate
        {
            get { return m_expirationDate; }
        }

        public TimeSpan Duration
        {
            get
            {
                // Zero means no fixed duration, so a duration constructor given TimeSpan.Zero
                // falls back to the default dates and reports 1460 days.
                if (m_duration != TimeSpan.Zero)
                {
                    return m_duration;
                }

                // A start ten days before expiration, for example, yields ten days.
                return ExpirationDate - StartDate;
            }
        }

        public ExpiringAccessInfoCollection AllInfo
        {
            get
            {
                // A new collection is built on every read, with each feature sharing the same
                // Duration.
                ExpiringAccessInfoCollection info = new ExpiringAccessInfoCollection();
                foreach (string f in Features)
                {
                    info.Add(f, new ExpiringAccessInfo(f, Duration));
                }

                return info;
            }
        }

        public override SerializationData GetSerializationData()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>() { { "features", string.Join(",", Features.ToArray()) } };
            if (m_duration != TimeSpan.Zero)
            {
                // The cast truncates to whole hours: 1.5 hours serializes as 1, and 30 minutes as
                // 0.
                parameters["duration"] = ((int)m_duration.TotalHours);    
            }
            else
            {
                // Both dates are written as UNIX timestamps through DateUtils.
                parameters["start-date"] = DateUtils.GetUNIXTimestampUTC(StartDate);
                parameters["expiration-date"] = DateUtils.GetUNIXTimestampUTC(ExpirationDate);
            }

            return new SerializationData(parameters);
        }

        public override string ToString()
        {
            return $"[ExpiringAccessContext: Features={Features.Dump()}, Duration={Duration}, StartDate={StartDate}, ExpirationDate={ExpirationDate}]";
        }
    }
}
