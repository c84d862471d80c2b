/*
 * Reads the "__ExpiringAccess__" user resource, where each user-data key is a feature ID and each
 * value an expiry UNIX timestamp, and reports the features that have not yet expired.
 * ActiveFeatures rebuilds its list on every read, and ActiveFeatureIDs, GetFeatureInfo and
 * IsFeatureActive are all derived from it. A missing resource yields no features.
 */
using System;
using ValleRia.ExpiringAccess;
using System.Collections.Generic;
using ValleRia.Utils.Date;
using Brimenex.State;
using ValleRia.Core;
using Brimenex.Core;
using Brimenex.Content.Core;
using Brimenex.Commands;

namespace Brimenex.ExpiringAccess
{
	public class StandardExpiringAccessProvider : IExpiringAccessProvider
	{
		private const string ResourceID = "__ExpiringAccess__";

		public StandardExpiringAccessProvider()
		{}

		public IList<ExpiringContent> ActiveFeatures
		{
			get
			{
				List<ExpiringContent> active = new List<ExpiringContent>();
				UserResourceSnip snip = Luminus.Instance.UserStateMgr.GetResource(ResourceID);
				if (snip == null)
					return active;

				foreach(string featureID in snip.GetUserDataKeys())
				{
					int expirationTimestamp;
					
					try
					{
						expirationTimestamp = (int)snip.GetUserData(featureID);
					}
					catch( Exception e )
					{
						// An unreadable timestamp becomes 0, the UNIX epoch, which counts as
						// expired whenever the last access time is later, so the feature is
						// skipped.
						expirationTimestamp = 0;
						ValleRia.Logging.Logger.Error("Cannot parse expiration timestamp for feature:" + featureID + ", error=" + e);
					}
					DateTime expirationDate = DateUtils.dateFromUNIXTimestampUTC(expirationTimestamp);

					if (HasFeatureExpired(expirationDate))
						continue;
					
					active.Add(CreateFeature(featureID, expirationDate));
				}

				return active;
			}
		}
		
		public IList<string> ActiveFeatureIDs
		{
			get
			{
				return new List<ExpiringContent>(ActiveFeatures).ConvertAll<string>((item)=> item.FeatureID);
			}
		}

		public ExpiringContent GetFeatureInfo(string _featureID)
		{
			foreach(ExpiringContent info in ActiveFeatures)
				if (info.FeatureID == _featureID)
					return info;
			
			return null;
		}
		
		public bool IsFeatureActive(string _featureID)
		{
			return GetFeatureInfo(_featureID) != null;
		}



		/// <summary>
		/// Expiry is measured against the last access time from LastAccess rather than the current
		/// clock; an expiry exactly equal to it still counts as active.
		/// </summary>
		private bool HasFeatureExpired(DateTime _expirationDate)
		{
			return _expirationDate < LastAccess;
		}
		
		private DateTime LastAccess { get { return SW.LastAccessProvider.LastAccessUTC; } }
		
		private ExpiringContent CreateFeature(string _featureID, DateTime _expirationDate)
		{
			return new ExpiringContent(_featureID, _expirationDate);
		}
	}
}
