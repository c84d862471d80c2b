/*
 * Records feature expirations in the user's "__ExpiringAccess__" resource, the same resource
 * StandardExpiringAccessProvider reads back. Each public call first makes sure that resource
 * exists, then writes or removes one user-data entry per feature: first the entries for the items
 * in the feature's ExpiringAccessContent, then the feature's own entry. Each stored value is the
 * UNIX timestamp in seconds at which access ends.
 */
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.State;
using ValleRia.ExpiringAccess;
using ValleRia.Logging;
using ValleRia.Utils.Date;
using System;

namespace Brimenex.ExpiringAccess
{
	public class OfflineExpiringAccessProviderActivator : IExpiringAccessActivator
	{
		private const string ResourceID = "__ExpiringAccess__";

		public OfflineExpiringAccessProviderActivator()
		{}

		public void ActivateFeature(string _featureID, TimeSpan _duration)
		{
			CheckAddResourceContainer();

			DoActivateFeature(_featureID, _duration);
		}

		public void ActivateFeature(string _featureID)
		{
			// A negative duration tells DoActivateFeature to use each contained item's own
			// Duration instead of a caller-given one.
			ActivateFeature(_featureID, TimeSpan.FromSeconds(-1));
		}

		public void DeactivateFeature(string _featureID)
		{
			CheckAddResourceContainer();

			DoDeactivateFeature(_featureID);
		}
		
		private void DoActivateFeature(string _featureID, TimeSpan _duration)
		{
			TimeSpan timeLeft = TimeSpan.Zero;

			foreach(ExpiringAccessInfo info in GetExpiringContent(_featureID).AllItems)
			{
				timeLeft = _duration.TotalSeconds < 0 ? info.Duration : _duration;
				AddExpirationData(info, timeLeft);
			}

			AddExpirationData(new ExpiringAccessInfo(_featureID, timeLeft), timeLeft);
		}
		
		private void DoDeactivateFeature(string _featureID)
		{
			foreach(string key in GetExpiringContent(_featureID).AllKeys)
			{
				RemoveExpirationData(key);
			}

			RemoveExpirationData(_featureID);
		}

		private int GetExpirationDateTimestamp(TimeSpan _duration)
		{
			var now = (int)DateUtils.GetUNIXTimestampUTC ();
			// Adds the duration to the current UTC UNIX time and truncates the sum to int; with
			// now at 1000 and a 90-second duration, the stored expiry is 1090.
			return (int)(now + _duration.TotalSeconds);
		}

		private ExpiringAccessInfoCollection GetExpiringContent(string _resourceID)
		{
			FriendlyGameResource resource = new FriendlyGameResource (Luminus.Instance.GetResource (_resourceID));
			if (resource == null)
				return new ExpiringAccessInfoCollection ();

			return resource.ExpiringAccessContent;
		}

		private void AddExpirationData(ExpiringAccessInfo _info, TimeSpan _duration)
		{
			Luminus.Instance.UserStateMgr.AddResourceUserData (ResourceID, _info.FeatureID, GetExpirationDateTimestamp (_duration));
		}

		private void RemoveExpirationData(string _feature)
		{
			Luminus.Instance.UserStateMgr.RemoveResourceUserData (ResourceID, _feature);
		}

		private void CheckAddResourceContainer()
		{
			// Adds the container with a count of 1 only when it is missing, so repeated calls
			// never add it a second time.
			if (!Luminus.Instance.UserHasResource (ResourceID))
				Luminus.Instance.UserStateMgr.AddResource (new UserResourceSnip (ResourceID, 1));
		}
	}
}
