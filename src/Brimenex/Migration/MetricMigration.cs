/*
 * Migration that changes one user metric. Run sends an "update_user_metric" command built from the
 * action, metric ID and value given at construction. A one-shot listener calls HandleSuccess(true)
 * when any GameMetricModifyBatch event arrives.
 */
using System;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using Brimenex.Core;
using Brimenex.Commands;
using Brimenex.Events;
using Brimenex.GameMetrics;


namespace Brimenex.Migration
{
	public class MetricMigration : AbstractMigration
	{
		private const string Step_ExecuteRule = "modify_metric";
		
		private string m_migrationName;
		private MetricModifyAction m_action;
		private string m_metricID;
		private string m_value;
		
		public MetricMigration (string _name, MetricModifyAction _action, string _metricID, string _value)
		{
			m_migrationName = _name;
			m_action = _action;
			m_metricID = _metricID;
			m_value = _value;
			this.Finished = false;
			this.Success = false;
			this.Progress = 0;
		}
        

		public override void Run ()
		{
	    ModifyMetric ();
		}
        
		private void ModifyMetric ()
		{
	    // The listener is registered before the command executes, so a batch event dispatched
	    // while the command runs is already heard.
	    DispatchHelper<GameMetricModifyBatch>.ListenOnce (LuminusDispatchProxy.Instance,
				delegate (GameMetricModifyBatch ev) 
				{
		    HandleSuccess (true);
				});

	    Logger.Debug ("Will now execute a command to modify metric: " +
		      m_metricID
		      + " -> "+
		      m_value
		      + " using action: " + m_action);

      Luminus.Instance.ExecuteCommand(new BasicCommand("update_user_metric",
          new MetricStateParams(m_action, m_metricID, m_value)));
		}
        
		public override string Name {
	    get {
				return m_migrationName;
	    }
		}

		public string MetricID {
	    get {
				return m_metricID;
	    }
		}
        
		/// <summary>
		/// Always PostLogin, whatever the action or metric.
		/// </summary>
		public override MigrationLoginPolicy LoginPolicy {
	    get {
				return MigrationLoginPolicy.PostLogin;
	    }
		}
	}
}
