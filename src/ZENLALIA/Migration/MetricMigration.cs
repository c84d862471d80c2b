/*
 * Changes one user metric through a server command and reports the outcome. ModifyMetric logs an
 * analytics step, builds an "update_user_metric" command, and registers two one-shot listeners
 * before sending it. The first listener sets a flag when a metric batch naming this metric ID
 * arrives. The second listener waits for this exact command to finish, detaches the first, and
 * reports success or failure from the flag.
 */
using System;
using System.Linq;
using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.GameMetrics;
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA.Migration
{
	public class MetricMigration : AbstractMigration
	{
		// Constants

		private const string Step_ExecuteRule = "modify_metric";

		// Members

		private string m_migrationName;

		private MetricModifyAction m_action;

		private string m_metricID;

		private string m_value;
        
		public MetricMigration(string _name,
			MetricModifyAction _action,
			string _metricID,
			string _value)
		{
            m_migrationName = _name;
            m_action = _action;
            m_metricID = _metricID;
            m_value = _value;

			Finished = false;
			Success = false;
			Progress = 0.0;
		}

		public override void Run()
		{
			ModifyMetric();
		}

		private void ModifyMetric()
		{
			// The analytics step uses the migration's Name and the fixed step label, so every
			// instance reports the same step name.
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_ExecuteRule);

			BasicCommand command = new BasicCommand(
				"update_user_metric",
				new MetricStateParams(
					m_action,
					m_metricID,
					m_value)
			);
			// This flag is shared by both lambdas below. Only the batch listener sets it, and the
			// command-finished listener reads it once.
			bool modified = false;

			// Declare our event receivers: the modify batch that carries this metric, and the end of
			// this command, which reports success only when that batch came (none after a server error)
			EventReceiver<GameMetricModifyBatch> batchReceiver = EventReceiver<GameMetricModifyBatch>.ListenOnce(
				LuminusDispatchProxy.Instance,
				(_ev) => { modified = true; },
				(_ev) => _ev.UpdateInfo != null && _ev.UpdateInfo.Any(_info => _info.Key == m_metricID)
			);
			// Matching on Commands.Contains(command) ties completion to this command object.
			// Another command finishing on the same dispatcher does not end the migration.
			EventReceiver<CommandExecution>.ListenOnce(
				Luminus.Instance,
				(_ev) =>
				{
					// The batch listener is removed here because, when no matching batch came, it
					// would otherwise stay registered after the migration ends.
					LuminusDispatchProxy.Instance.RemoveListener(batchReceiver);
					if (modified) HandleSuccess(true);
					else HandleFailure(MigrationError.Type.ActionFailed, "Metric failed to update: " + m_metricID);
				},
				(_ev) => _ev.CommandStatus == CommandExecution.Status.Finished && _ev.Commands != null && _ev.Commands.Contains(command)
			);
            
			Logger.Debug("Will now execute a command to modify metric: " + m_metricID + " -> " + m_value + " using action: " + m_action);
			// Both listeners are registered before this call, so events raised while the command
			// runs are caught.
			Luminus.Instance.ExecuteCommand(command);
		}

		// Properties

		public override string Name
		{
			get { return m_migrationName; }
		}

		public override MigrationLoginPolicy LoginPolicy
		{
			get { return MigrationLoginPolicy.PostLogin; }
		}
	}
}
