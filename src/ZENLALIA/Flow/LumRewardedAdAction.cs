using System;
using Brimenex.Events;
using Brimenex.Resources;
using Brimenex.Core;
using ValleRia.Events;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action that triggers a rewarded ad.
	/// </summary>
	public class LumRewardedAdAction : AbstractAction, IEventReceiver
	{
		private string m_rewardID;

		public LumRewardedAdAction(string _rewardID)
		{
			m_rewardID = _rewardID;
		}

		/// <summary>
		/// Attemp to finish the action by sending a reward event, removing listeners added and
		/// invoking the action finish.
		/// </summary>
		/// <param name="_success">Whether the ad cycle was successfully completed with a reward
		/// for the user.</param>
		/// <param name="_resource">The resource associated with the reward.  May be null</param>
		private void Finish(bool _success, GameResource _resource)
		{
			// Dispatch a reward event so we can react.
			DispatchEvent(new RewardedAdResultEvent(_success, _resource));	
			LuminusDispatchProxy.Instance.RemoveListener(this);
			Finish();
		}

		private GameResource GetResource()
		{
			return Luminus.Instance.GetResource(m_rewardID);
		}

		#region AbstractAction

		protected override void ExecuteNow()
		{
			// The reward is looked up by ID before any ad is requested.
			GameResource resource = GetResource();

			// If the resource cannot be found, then just finish without the ad.
			if (resource == null)
			{
				Finish(false, resource);
				return;
			}

			// Listen before starting the ad rule so its completion event is received.
			LuminusDispatchProxy.Instance.AddListener(this);
			ZENLALIALumHelper.Instance.ExecuteWatchRewardedVideoRule(m_rewardID);
		}

		#endregion

		#region IEventReceiver

		/// <summary>
		/// Every event sent to this receiver arrives here; only TransactionComplete events for the
		/// "rewarded_ad" rule end the action.
		/// </summary>
		public void notify(ValleRia.Events.Event _event)
		{
			// Called for every event our this receiver is listening to.
			// Only TransactionComplete events are handled here.

			if (_event.type == "TransactionComplete")
			{
				TransactionComplete tcEvent = (TransactionComplete)_event;
				string ruleName = tcEvent.Results.TransactionParams.rule;
				var rewardIDs = tcEvent.Results.TransactionParams.resourceList;
				// The first listed resource ID is taken, or an empty string when the list is null
				// or empty.
				string rewardID = (rewardIDs != null && rewardIDs.Count > 0) ? rewardIDs[0] : String.Empty;

				// Make sure that the event is for the rule being used.
				if (ruleName == "rewarded_ad")
				{
					TransactionComplete completeEvent = _event as TransactionComplete;
					// The resource is looked up again by this action's own reward ID.
					Finish(completeEvent.Success, GetResource());	// Invoke the finish on the AbstractAction.
				}
			}
		}

		#endregion
	}
}
