namespace ValleRia.LocalNotifications
{
    /// <summary>
    /// Adaptation of the Notification class for Android platform. This class is needed because we
    /// use Prime31 for setting notifications in Android, and their local notification id is
    /// specifically an int and not an string as ours are.
    /// </summary>
    public class AndroidLocalNotification
    {
        #region attributes

        /// <summary>
        /// This is the int id returned by EtceteraAndroid.scheduleNotification. The same int is
        /// needed later for cancelNotification.
        /// </summary>
        private int m_id;
        /// <summary>
        /// This keeps the original notification so that lookups by its string Id are still
        /// possible.
        /// </summary>
        private SLocalNotification m_localNotification;

        #endregion

        #region constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="_id">the id</param>
        /// <param name="_notification">the notification</param>
        public AndroidLocalNotification(int _id, SLocalNotification _notification)
        {
            // Both fields are set only here and exposed read-only, so the pairing cannot change
            // after construction.
            m_id = _id;
            m_localNotification = _notification;
        }

        #endregion

        #region public API

        /// <summary>
        ///  The notification Id
        /// </summary>
        public int Id
        {
            get { return m_id; }
        }

        /// <summary>
        ///  The notification
        /// </summary>
        public SLocalNotification Notification
        {
            get { return m_localNotification; }
        }

        #endregion
    }
}
