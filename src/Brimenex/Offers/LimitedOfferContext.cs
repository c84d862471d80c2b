/*
 * Context for a "limited-offer" resource, holding either a duration in hours or an expiration UNIX
 * timestamp. The constructor is private, so instances come only from the two factories, each of
 * which sets one field and leaves the other at 0.
 */
using System;

using Brimenex.Resources;
using Brimenex.Servercomm.Json;

using ValleRia.Serialization;
using ValleRia.Utils.Date;

namespace Brimenex.Offers
{
  public class LimitedOfferContext : AbstractResourceContextInfo
  {

    float m_durationHours;
    long m_expirationTimestamp;

    private LimitedOfferContext ()
      : base ("limited-offer")
    {
    }

    public static LimitedOfferContext WithDuration (float _dur)
    {
      return new LimitedOfferContext () { m_durationHours = _dur };
    }

    public static LimitedOfferContext WithExpirationDate (long _timestamp)
    {
      return new LimitedOfferContext () { m_expirationTimestamp = _timestamp };
    }

    public float DurationHours { get { return m_durationHours; } }

    public DateTime ExpirationDate {
      get {
        return DateUtils.dateFromUNIXTimestamp (m_expirationTimestamp);
      }
    }

    public long ExpirationTimestamp { get { return m_expirationTimestamp; } }

    /// <summary>
    /// Both keys are always written, the unused one as 0, under the same names
    /// ContextParserLimitedOffer reads.
    /// </summary>
    public override SerializationData GetSerializationData ()
    {
      var content = new System.Collections.Generic.Dictionary<string, object> (){ { "duration", m_durationHours },
                                                                                  { "exp_date", m_expirationTimestamp }
      };

      return new SerializationData (content);
    }
  }
}
