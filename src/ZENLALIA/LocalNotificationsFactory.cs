/*
 * Builds SLocalNotification values for energy refills, daily boosts, retention reminders, survey
 * reminders and expiring features. Each creator picks a notification ID and a translation key,
 * translates the key with TextManager, and formats in a player name or a count where needed. The
 * result goes through one of two constructors that add a fixed title and the icon names. Icon
 * names are filled in only when the Android API level check passes; otherwise both are empty
 * strings.
 */
using System;
using ValleRia.LocalNotifications;
using ValleRia.Logging;
using ValleRia.Utils.Date;

namespace ZENLALIA
{
    public class LocalNotificationsFactory
    {
        /// <summary>
        /// Icon resource names passed to each notification, used only when ShouldShowCustomIcons is
        /// true.
        /// </summary>
        const string kSmallIcon = "small_icon";
		const string kLargeIcon = "large_icon";

        public LocalNotificationsFactory()
        {
        }

        public SLocalNotification CreateEnergyFullyRestored(DateTime _time)
        {
            return CreateNotification("EnergyFullyRestored", "localNotification_energyFullyRestored", _time);
        }


        public SLocalNotification CreateDailyBoostAvailable(DateTime _time)
        {
            var user = ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed;
            string firstName = user != null ? user.FirstName : null;

            // A missing profile or an empty first name falls back to the generic text. Otherwise
            // the personalized template gets the name formatted into its first placeholder.
            if (String.IsNullOrEmpty(firstName))
            {
                return CreateNotification("DailyBoostAvailable", "localNotification_DailyBoostAvailable", _time);
            }
            else
            {
                return CreateNotificationPersonalized("DailyBoostAvailable", firstName, "localNotification_DailyBoostAvailable_personalized", _time);
            }
        }

        public SLocalNotification CreateRetentionReminder(DateTime _time, string _notificationID)
        {
            // The ID doubles as the translation key, so every retention ID needs a translated
            // entry with exactly that name.
            return CreateNotification(_notificationID, _notificationID, _time);
        }

        public SLocalNotification CreateBeta1SurveyReminder1(DateTime _time)
        {
            return CreateNotification("Beta1SurveyReminder1", "localNotification_Beta1SurveyReminder", _time);
        }

        public SLocalNotification CreateBeta1SurveyReminder2(DateTime _time)
        {
            return CreateNotification("Beta1SurveyReminder2", "localNotification_Beta1SurveyReminder", _time);
        }

        public SLocalNotification CreateExpiringFeatureNotification(String _itemID, DateTime _time, int _timeUnitsBeforeExpiration)
        {
            // Only the two known item IDs map to a notification ID. Any other item is logged as an
            // error and the method returns null instead of a notification.
            string notificationID;
            switch (_itemID)
            {
                case "EnergyGenerator":
                    notificationID = "EnergyGeneratorExpiring";
                    break;
                case "MonthlyPass":
                    notificationID = "MonthlyPassExpiring";
                    break;
                default:
                    Logger.Error("Item '" + _itemID + "' is not an expiring feature. Cannot create local notification.");
                    return null;
            }

            // The translation key is "localNotification_" plus the notification ID. For
            // "MonthlyPass" with 2, the "MonthlyPassExpiring" text gets 2 formatted into its first
            // placeholder.
            string notificationMsg = string.Format(TextManager.Translate("localNotification_" + notificationID), _timeUnitsBeforeExpiration);
            return CreateNotificationWithMsg(notificationID, notificationMsg, _time);
        }

        private SLocalNotification CreateNotification(string _notificationID, string _lemmaID, DateTime _time)
        {
            return CreateNotificationWithMsg(_notificationID, TextManager.Translate(_lemmaID), _time);
        }


        private SLocalNotification CreateNotificationWithMsg(string _notificationID, string _msg, DateTime _time)
        {
            // ShouldShowCustomIcons is evaluated once for each icon, so each notification reads
            // the API level twice.
            return new SLocalNotification(_notificationID, "A Clockwork Brain", _msg, _time, GetImage1Path(ShouldShowCustomIcons),
                GetImage2Path(ShouldShowCustomIcons));
        }

        private SLocalNotification CreateNotificationPersonalized(string _notificationID, string _playerName, string _lemmaID, DateTime _time)
        {
            return new SLocalNotification(_notificationID, "A Clockwork Brain", String.Format(TextManager.Translate(_lemmaID), _playerName),
                _time, GetImage1Path(ShouldShowCustomIcons), GetImage2Path(ShouldShowCustomIcons));
        }

        private string GetImage1Path(bool _showCustomIcon)
        {
            return _showCustomIcon ? kSmallIcon : String.Empty;
        }

        private string GetImage2Path(bool _showCustomIcon)
        {
            return _showCustomIcon ? kLargeIcon : String.Empty;
        }

         bool ShouldShowCustomIcons
        {
            get
            {
                // Reads Build.VERSION.SDK_INT through the Java bridge, and the using block
                // disposes the AndroidJavaClass handle after the read.
                using (UnityEngine.AndroidJavaClass versionClass = new UnityEngine.AndroidJavaClass("android.os.Build$VERSION"))
                {
                    int apiLevel = versionClass.GetStatic<int>("SDK_INT");
                    return apiLevel >= 21; // Android LOLLIPOP
                }
            }
        }
    }
}
