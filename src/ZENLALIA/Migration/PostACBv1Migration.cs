using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Events.Public;
using static ValleRia.Application.PlatformConsts;
using ValleRia.Events;
using ValleRia.Tick;
using System;
using System.Timers;

namespace ZENLALIA.Migration
{
	/// <summary>
	/// This migration adds the iOS to all users that have updated to 1.5/converged or later. Then runs updates for preexisting properties.
	///
	/// A metric is used on top of the migration as a flag to mark completed migrations.
	/// This flow task is quicker than the previous migration (that used the state machine),
	/// because it doesn't need to upload a database or do the transaction server side.
	/// If the metric fails to update, user will retry the task next time the game boots up.
	/// The metric will be updated before anything else to prevent user from getting benefits
	/// repeatedly, in the case of a hard quit the migration will run again on next session.
	/// Therefore this migration should be idempotent.
	/// </summary>
	public class PostACBv1Migration : AbstractMigration
	{
		private const string Step_SendAnalytics = "send_analytics";
		private const string Step_AddMetric = "add_metric";
		private const string kMetricID = "zenlalia_v1_user_migrated";

		public PostACBv1Migration()
		{
			Finished = false;
			Success = false;
			Progress = 0.0;
		}

		#region IMigration implementation
		/// <summary>
		/// Analytics are sent before the metric, so a rerun after a failed metric sends them again.
		/// </summary>
		public override void Run()
		{
			SendAnalytics();
			ModifyUserMetric();
		}

		public IMigrationActiveChecker GetChecker()
		{
			// Runs only on iOS, for first versions 1.0.0 to 1.5.0 inclusive, while the metric
			// still reads 0.
			return new ANDMigrationChecker(
				new PlatformMigrationChecker(Platform.IOS),
				new FirstVersionBasedMigrationChecker("1.0.0", "1.5.0", VersionLimitPolicy.Inclusive, VersionLimitPolicy.Inclusive),
				new MetricsBasedMigrationChecker<int>(kMetricID, 0)
			);
		}

		public override string Name
		{
			get
			{
				return "ios_postObjC";
			}
		}

		public override MigrationLoginPolicy LoginPolicy
		{
			get
			{
				return MigrationLoginPolicy.PostLogin;
			}
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Note: this is the same as abstract migration, but without the old states.
		/// </summary>
		private void SendAnalytics()
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_SendAnalytics);

			ZENLALIAAnalytics.instance.FlowEvent("ACBv1UserMigrated");
			if (ZENLALIALumHelper.Instance.UserHasPurchasedLegacyIAPs())
			{
				ZENLALIAAnalytics.instance.FlowEvent("ACBv1PayingUserMigrated");
				ZENLALIAAnalytics.instance.ImportantUserEvent("ios_legacy_user_profile_type", "PAYING");
			}
			else
			{
				ZENLALIAAnalytics.instance.FlowEvent("ACBv1NonPayingUserMigrated");
				ZENLALIAAnalytics.instance.ImportantUserEvent("ios_legacy_user_profile_type", "NON_PAYING");
			}
			Progress = 0.5;
		}

		/// <summary>
		/// This will activate for ALL users in 1.0.0 <= version <= 1.5.0 as long as
		/// no player's "<see cref="kMetricID"/>" is 1.
		/// </summary>
		private void ModifyUserMetric()
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_AddMetric);

			// The event handler and timeout reference each other, so both are declared before
			// either is assigned.
			EventReceiver<MetricsUpdated> commandExecReceiver = null;
			TickReceiver timeout = null;
			commandExecReceiver = new EventReceiver<MetricsUpdated>((_command) =>
				{
					// Success is judged by the metric's value after any MetricsUpdated event, not
					// by the event itself.
					var success = Luminus.Instance.GameMetricsMgr.GetMetric(kMetricID, 0)==1;
					// NOTE: Don't worry about multiple receiver errors
					// and setting the same metric twice for the same user
					// (i.e. right after update, close/reopen app), the metrics server guards precautions:
					// The metric being replaced here must not be overwritten if it already exists and is not empty.
					if (!success)
					{
						LogInfo("There was an error.");
						LuminusDispatchProxy.Instance
							.RemoveListener(commandExecReceiver);
						TickHelper.RemoveReceiver(timeout);
						HandleFailure(MigrationError.Type.ActionFailed, "Metric failed to update.", true);
						return;
					}
					else
					{
						LogInfo("No error. Will call HandleSuccess()");
						// The listener and timeout are removed here, as in the failure path.
						LuminusDispatchProxy.Instance
							.RemoveListener(commandExecReceiver);
						TickHelper.RemoveReceiver(timeout);
						HandleSuccess(true);
					}
				});
			LuminusDispatchProxy.Instance.AddListener(commandExecReceiver);
			// If no update arrives within 5 seconds the migration fails with a timeout.
			timeout = TickHelper.SetTimeout(TimeSpan.FromSeconds(5), (dt) =>
				{
					LuminusDispatchProxy.Instance
						.RemoveListener(commandExecReceiver);
					HandleFailure(MigrationError.Type.ActionTimeout, "Timeout: metric failed to update within the allowed period.", true);
				});
			// Sent last so the listener and timeout are in place before the reply can arrive.
			ZENLALIALumHelper.Instance.UpdateMetric(Brimenex.GameMetrics.MetricModifyAction.REPLACE, kMetricID, "1");
		}
		#endregion
	}
}
