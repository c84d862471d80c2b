/*
 * Schedules and cancels device local notifications in response to game events. The constructor
 * subscribes to the service registry, scene and dispatch events. As play-session and energy
 * services are registered later, it subscribes to them too, and notify routes each event by its
 * type string to a handler. Handlers compute a local fire time, ask LocalNotificationsFactory for
 * the notification and pass it to the notification service, mostly after cancelling a pending one
 * with the same ID. A per-device flag keeps the retention reminders from being scheduled more than
 * once.
 */
using System;
using ZENLALIA.Events;
using ValleRia.Application;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.LocalNotifications;
using ValleRia.Utils;
using ValleRia.Utils.Date;
using Brimenex.Events;
using Brimenex.Core;
using ValleRia.ExpiringAccess;
using ZENLALIA.Flow;
using ZENLALIA.Scenes;

namespace ZENLALIA
{
    public class LocalNotificationsManager : IEventReceiver
    {
        /// <summary>
        /// Per-device flag key marking that the retention reminders have been scheduled.
        /// </summary>
        const string kStandardRetentionNotificationsScheduled = "standard_retention_notifications_scheduled";
        ILocalNotificationService m_notificationsService;
        LocalNotificationsFactory m_notificationsFactory;

        /**
         * Notifications have unique ids. If a notification with the same is scheduled, it
         * will be overwritted.
         */

        public LocalNotificationsManager(ILocalNotificationService _notificationsService, LocalNotificationsFactory _notificationsFactory, ILocalNotificationIdProvider _idProvider)
        {
            m_notificationsService = _notificationsService;
            m_notificationsFactory = _notificationsFactory;

            // A null service is allowed here and in both scheduling helpers, so the manager can
            // still be built and receive events without one.
            if (m_notificationsService != null)
            {
                m_notificationsService.LocalNotificationIdProvider = _idProvider;
            }

            // Listening to the service registry is what lets HandleServiceWasSet attach to
            // play-session and energy services registered after construction.
            ServicesByType.AddListener(this);
            Scenes.Scenes.Instance.AddListener(this);
            LuminusDispatchProxy.Instance.AddListener(this);
        }

        void ScheduleEnergyRefilled(EnergyUpdate _event)
        {
            // Cancelled first, so an update with no refill dates leaves no stale fully-restored
            // notification behind.
            UnscheduleNotification("EnergyFullyRestored");

            if (_event.RefillDates.Count > 0)
            {
                // The last entry of RefillDates is taken as the fully-restored time. For pending
                // refills at 10:00, 10:30 and 11:00, the notification is set for 11:00.
                DateTime refillTime = _event.RefillDates[_event.RefillDates.Count - 1];
                ScheduleNotification(m_notificationsFactory.CreateEnergyFullyRestored(refillTime));
            }
        }

        void ScheduleDailyBoostAvailable(PlaySessionCompleted _event)
        {
            UnscheduleNotification("DailyBoostAvailable");

            // Midnight today plus one day plus 11 hours, so a session finished at 22:15 schedules
            // the reminder for 11:00 the next day.
            DateTime boostAvailabilityTime = DateUtils.GetStartOfDay(DateTime.Now) + TimeSpan.FromDays(1) + TimeSpan.FromHours(11);
            ScheduleNotification(m_notificationsFactory.CreateDailyBoostAvailable(boostAvailabilityTime));
        }

        void ScheduleRetentionReminders(SceneFirstTimeReady _event)
        {
            // Offsets of 1, 7, 14 and 30 days from the start of today. Each ID is unscheduled
            // before scheduling, so a rerun replaces earlier copies.
            ScheduleStandardRetentionNotification("ComeBackReminderD1", DateFromDayStart(1.0, 10.30));
            ScheduleStandardRetentionNotification("ComeBackReminderD7", DateFromDayStart(7.0, 10.30));
            ScheduleStandardRetentionNotification("ComeBackReminderD14", DateFromDayStart(14.0, 10.30));
            ScheduleStandardRetentionNotification("ComeBackReminderD30", DateFromDayStart(30.0, 10.30));

            // Set after scheduling so that HandleSceneFirstTimeReady skips the reminders on later
            // main-menu loads on this device.
            FlagMgr.SetFlagTrue(kStandardRetentionNotificationsScheduled);
        }

        void ScheduleRemindersForBeta1(PlaySessionCompleted _event)
        {
            UnscheduleNotification("Beta1SurveyReminder1");
            UnscheduleNotification("Beta1SurveyReminder2");

            DateTime day1 = DateUtils.GetStartOfDay(DateTime.Now) + TimeSpan.FromDays(1) + TimeSpan.FromHours(12); //12pm tomorrow

            DateTime day9 = DateUtils.GetStartOfDay(ValleRia.Core.SW.AppHelper.FirstLaunchDate) + TimeSpan.FromDays(9) + TimeSpan.FromHours(13); //1pm on the first day of 2nd week

            if (day9 < DateTime.Now)
            {
                day9 = DateUtils.GetStartOfDay(DateTime.Now) + TimeSpan.FromDays(5) + TimeSpan.FromHours(13); //1pm in 5 days
            }

            if (day9 == day1)
            {
                day9 += TimeSpan.FromDays(1); //if same day as #1, pick next day
            }

            ScheduleNotification(m_notificationsFactory.CreateBeta1SurveyReminder1(day1));
            ScheduleNotification(m_notificationsFactory.CreateBeta1SurveyReminder2(day9));
        }

        DateTime DateFromDayStart( double _days, double _hours )
        {
            // Built from local DateTime.Now, so fire times are in device local time. For example,
            // (7.0, h) is midnight today plus 7 days plus h hours.
            return DateUtils.GetStartOfDay(DateTime.Now) + TimeSpan.FromDays(_days) + TimeSpan.FromHours(_hours);
        }

        void HandleEnergyUpdate(EnergyUpdate _event)
        {
            ScheduleEnergyRefilled(_event);
        }

        private void HandlePlaySessionCompleted(PlaySessionCompleted _event)
        {
            // Only DailyBoost sessions reschedule the boost reminder; other session modes leave
            // any pending one in place.
            if (_event.Session.SessionMode == PlaySessionMode.DailyBoost)
            {
                ScheduleDailyBoostAvailable(_event);
            }

            if (ShouldRemindForBeta1)
            {
                ScheduleRemindersForBeta1(_event);
            }
        }

        void HandleSceneFirstTimeReady(SceneFirstTimeReady _event)
        {
            // Retention reminders are scheduled only on the first ready of the MainMenu scene and
            // only while the per-device flag is unset.
            if (_event.SceneName.Equals("MainMenu") && !FlagMgr.GetFlag(kStandardRetentionNotificationsScheduled))
            {
                ScheduleRetentionReminders(_event);
            }
        }

        void HandleServiceWillBeSet(ServiceWillBeSetEvent<System.Type> _event)
        {
            if (_event.Key == typeof(IPlaySessionInfoProvider))
            {
                // Detaches from the outgoing play-session provider before its replacement is set,
                // so its events stop reaching this manager.
                var service = _event.PreviousService as IPlaySessionInfoProvider;

                if (service != null)
                {
                    service.RemoveListener(this);
                }
            }
        }

        void HandleServiceWasSet(ServiceWasSetEvent<System.Type> _event)
        {
            if (_event.Key == typeof(IPlaySessionInfoProvider))
            {
                var service = _event.Service as IPlaySessionInfoProvider;
                // Subscribing to the newly set services is how PlaySessionCompleted and
                // EnergyUpdate events reach notify.
                service.AddListener(this);
            }
            else if (_event.Key == typeof(IEnergyMgr))
            {
                var service = _event.Service as IEnergyMgr;
                service.AddListener(this);
            }
        }

        void HandleServiceWillBeRemoved(ServiceWillBeRemovedEvent<System.Type> _event)
        {
            if (_event.Key == typeof(IPlaySessionInfoProvider))
            {
                var service = _event.Service as IPlaySessionInfoProvider;
                service.RemoveListener(this);
            }
        }

        void HandleUserStateChange(UserStateChange _event)
        {
            var expiringAccessProvider = ServicesByType.GetService<IExpiringAccessProvider>();

            // Because of the else-if, a diff containing both resources handles only
            // EnergyGenerator.
            if (_event.DiffState.HasResource("EnergyGenerator"))
            {
                var energyGeneratorInfo = expiringAccessProvider.GetFeatureInfo("EnergyGenerator");

                if (energyGeneratorInfo.ExpirationDate > DateTime.UtcNow)
                {
                    TimeSpan totalDuration = energyGeneratorInfo.ExpirationDate - DateTime.UtcNow;
                    // The remaining time is measured in UTC and then added to local now to get a
                    // local fire time. For example, expiry 50 hours away gives a notification in
                    // 48 hours.
                    DateTime localExpiringTime = (DateTime.Now + totalDuration) - TimeSpan.FromHours(2);
                    ScheduleNotification(m_notificationsFactory.CreateExpiringFeatureNotification("EnergyGenerator", localExpiringTime, 2));
                }
            }
            else if (_event.DiffState.HasResource("MonthlyPass"))
            {
                var monthlyPassInfo = expiringAccessProvider.GetFeatureInfo("MonthlyPass");

                if (monthlyPassInfo.ExpirationDate > DateTime.UtcNow)
                {
                    TimeSpan totalDuration = monthlyPassInfo.ExpirationDate - DateTime.UtcNow;
                    // The monthly pass uses a two-day lead, so 10 days left fires in 8 days. The 2
                    // passed to the factory fills the count in the message.
                    DateTime localExpiringTime = (DateTime.Now + totalDuration) - TimeSpan.FromDays(2);
                    ScheduleNotification(m_notificationsFactory.CreateExpiringFeatureNotification("MonthlyPass", localExpiringTime, 2));
                }
            }
        }

        void ScheduleNotification(SLocalNotification _notification)
        {
            if (m_notificationsService != null)
            {
                m_notificationsService.ScheduleLocalNotification(_notification);
            }
        }

        void UnscheduleNotification(string _id)
        {
            if (m_notificationsService != null)
            {
                Logger.Info(string.Format("Unscheduling Local notification: {0}", _id));
                // Cancels pending notifications with this ID before a replacement is scheduled
                // under the same ID.
                m_notificationsService.RemoveScheduledLocalNotifications(_id);
            }
        }

        bool ShouldRemindForBeta1
        {
            get
            {
                return false;
            }
        }

        void ScheduleStandardRetentionNotification(string _id, DateTime _date)
        {
            UnscheduleNotification(_id);
            // Cancels and reschedules under the same ID, using the ID as the factory's translation
            // key.
            ScheduleNotification(m_notificationsFactory.CreateRetentionReminder(_date, _id));
        }

        IFlagMgr FlagMgr
        {
            get
            {
                // Flags come from the per-device flag manager, so the retention-scheduled state is
                // kept per device.
                return ServicesByType.GetService<IPerDeviceFlagMgr>();
            }
        }

        #region IEventReceiver implementation
        public void notify(Event _event)
        {
            // Dispatch compares the event's type string and casts with as, which gives null if the
            // object is not the expected class. Unmatched types are ignored.
            if (_event.type == "EnergyUpdate")
            {
                this.HandleEnergyUpdate(_event as EnergyUpdate);
            }
            else if (_event.type == "ServiceWillBeSet")
            {
                this.HandleServiceWillBeSet(_event as ServiceWillBeSetEvent<Type>);
            }
            else if (_event.type == "ServiceWasSet")
            {
                this.HandleServiceWasSet(_event as ServiceWasSetEvent<Type>);
            }
            else if (_event.type == "ServiceWillBeRemoved")
            {
                this.HandleServiceWillBeRemoved(_event as ServiceWillBeRemovedEvent<Type>);
            }
            else if (_event.type == "PlaySessionComplete")
            {
                this.HandlePlaySessionCompleted(_event as PlaySessionCompleted);
            }
            else if (_event.type == "SceneFirstTimeReady")
            {
                this.HandleSceneFirstTimeReady(_event as SceneFirstTimeReady);
            }
            else if (_event.type == "UserStateChange")
            {
                this.HandleUserStateChange(_event as UserStateChange);
            }
        }
        #endregion
    }
}
