/*
 * Holds string identifiers for local notifications: energy restore, daily boost, two survey
 * reminders, four come-back reminders and two expiry notices. The values are const and inlined
 * where referenced, so a changed value reaches other assemblies only after they are rebuilt.
 */
namespace ZENLALIA
{
    public static class LocalNotificationsConsts
    {
        public const string ENERGY_FULLY_RESTORED = "EnergyFullyRestored";
        public const string DAILY_BOOST_AVAILABLE = "DailyBoostAvailable";
        public const string BETA1_SURVEY_REMINDER1 = "Beta1SurveyReminder1";
        public const string BETA1_SURVEY_REMINDER2 = "Beta1SurveyReminder2";

        public const string COME_BACK_REMINDER_D1 = "ComeBackReminderD1";
        public const string COME_BACK_REMINDER_D7 = "ComeBackReminderD7";
        public const string COME_BACK_REMINDER_D14 = "ComeBackReminderD14";
        public const string COME_BACK_REMINDER_D30 = "ComeBackReminderD30";

        public const string GENERATOR_EXPIRING_NOTICE = "EnergyGeneratorExpiring";
        public const string MONTHLY_PASS_EXPIRING_NOTICE = "MonthlyPassExpiring";
    }
}
