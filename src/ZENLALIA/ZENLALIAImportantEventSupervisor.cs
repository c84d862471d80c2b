/*
 * Watches time-limited features and, when one is close to expiring or has no remaining time,
 * records expiry events so that each purchased unit is counted once per user. Init must be called
 * first. It sets the per-feature thresholds, runs a check immediately and schedules one every
 * minute. Each check compares a feature's purchase count with a per-user metric. It then sends the
 * difference to analytics one event at a time and adds each event to the metric.
 */
using System;
using System.Collections.Generic;
using ValleRia.ExpiringAccess;
using ValleRia.Tick;
using Brimenex.Core;
using ValleRia.Core;
using Brimenex.GameMetrics;
using Brimenex.Content.Core;
using ValleRia.Logging;
using ValleRia.Application;

namespace ZENLALIA
{
    public class ZENLALIAImportantEventSupervisor
    {
        const string kMONTHLY_PASSES_EXPIRED = "monthly_passes_expired";
        const string kGENERATORS_EXPIRED = "energy_generators_expired";

        DateTime m_initialTime;
        IDictionary<string, TimeSpan> m_expiringThresholdsByResource;

        private ZENLALIAImportantEventSupervisor()
        {
        }

        static ZENLALIAImportantEventSupervisor instance;
        public static ZENLALIAImportantEventSupervisor Instance
        {
            get {
                if (instance == null) {
                    instance = new ZENLALIAImportantEventSupervisor();
                }
                return instance;
            }
        }

        public void Init()
        {
            m_initialTime = DateTime.UtcNow;
            // The keys must match the cases in GetMetricIDByFeature; any other key throws an
            // ArgumentException that is caught and logged on every check.
            m_expiringThresholdsByResource = new Dictionary<string, TimeSpan> {
                {"MonthlyPass", TimeSpan.FromHours(24)},
                {"EnergyGenerator", TimeSpan.FromMinutes(60)}
            };

            CheckAll();
            TickHelper.SetInterval(TimeSpan.FromMinutes(1), CheckAll);
        }

        /// <summary>
        /// _dt lets the method be passed to TickHelper.SetInterval; its value is not used.
        /// </summary>
        void CheckAll(float _dt = 0)
        {
            CheckExpiringFeatures();
        }

        // Temporary UI features (monthly pass, energy tickets, etc)
        void CheckExpiringFeatures()
        {
            foreach (var keyValue in m_expiringThresholdsByResource) {
                string featureID = keyValue.Key;
                TimeSpan expiringThreshold = keyValue.Value;
                CheckExpiration(featureID, expiringThreshold);
            }
        }

        /// <summary>
        /// Fires when remaining time is above zero and below the threshold, or exactly zero; a
        /// negative remaining time fires nothing. Example: a MonthlyPass with 5 hours left (under
        /// 24) is checked, while one with 30 hours left is not. GetRemainingTime also returns zero
        /// when the energy pass is inactive or the feature info is missing, which triggers a check
        /// too.
        /// </summary>
        void CheckExpiration(string _featureID, TimeSpan _expirationThreshold)
        {
            TimeSpan remainingTime = GetRemainingTime(_featureID);
            if (remainingTime > TimeSpan.Zero && remainingTime < _expirationThreshold) {
                CheckBroadcastFeatureExpiration(_featureID);
            } else if (remainingTime == TimeSpan.Zero) {
                CheckBroadcastFeatureExpiration(_featureID);
            }
        }

        /// <summary>
        /// Sends one event per purchase not yet counted. Example: 3 purchased and a metric of 1
        /// gives 2 broadcasts; the metric rises to 3, so later checks send nothing.
        /// </summary>
        void CheckBroadcastFeatureExpiration(string _featureID)
        {
            int totalPurchased = GetTotalPurchased(_featureID);
            if (totalPurchased == 0) {
                // -- This can happen a lot, so don't spam the logs
                return;
            }
            try {
                string metricID = GetMetricIDByFeature(_featureID);
                int alreadyBroadcasted = GetImportantEventsPerUser(metricID);
                int pendingToBroadcast = totalPurchased - alreadyBroadcasted;

                if (pendingToBroadcast <= 0) {
                    return;
                }

                for (int i = 0; i < pendingToBroadcast; i++) {
                    BroadcastedEventByUser(metricID);
                }
            } catch (Exception ex) {
                Logger.Error("Exception when checking to broadcast feature expiration event: " + ex);
            }
        }

        string GetMetricIDByFeature(string _featureID)
        {
            switch (_featureID) {
                case "MonthlyPass":
                    return kMONTHLY_PASSES_EXPIRED;
                case "EnergyGenerator":
                    return kGENERATORS_EXPIRED;
                default:
                    throw new ArgumentException("Invalid feature ID: " + _featureID);
            }
        }

        int GetTotalPurchased(string _featureID)
        {
            return Luminus.Instance.UserStateMgr.GetResourceCount(_featureID);
        }

        TimeSpan GetRemainingTime(string _featureID)
        {
            // This single flag gates every feature, MonthlyPass included.
            if (ShopUtils.IsEnergyPassActive) {
                ExpiringContent expiringFeature = ExpiringAccessProvider.GetFeatureInfo(_featureID);
                if (expiringFeature == null) {
                    return TimeSpan.Zero;
                }
                // Remaining time is measured against the last access time, not the current clock.
                return expiringFeature.ExpirationDate - SW.LastAccessProvider.LastAccessUTC;
            }
            return TimeSpan.Zero;
        }

        IExpiringAccessProvider ExpiringAccessProvider
        {
            get {
                return ServicesByType.GetService<IExpiringAccessProvider>();
            }
        }

        void BroadcastedEventByUser(string _metricID)
        {
            ZENLALIAAnalytics.instance.ImportantUserEvent(_metricID, 1);
            // Each broadcast adds 1 to the metric, so the next GetImportantEventsPerUser reflects
            // it.
            ZENLALIALumHelper.Instance.UpdateMetric(MetricModifyAction.ADD, _metricID, "1");
        }

        int GetImportantEventsPerUser(string _metricID)
        {
            return Luminus.Instance.GameMetricsMgr.GetMetric(_metricID, 0);
        }
    }
}
