using ValleRia.Utils.Date;
using System;
using System.Collections.Generic;
using Logger = ValleRia.Logging.Logger;
using ValleRia.Notifications;

namespace ValleRia.LocalNotifications {
    /// <summary>
    /// Wrapper over local notifications in the platform utils plugin.
    /// </summary>
    public class SLocalNotification {

        /// <summary>
        /// Key for "secret" data in each notification to identify which notification was selected.
        /// </summary>
        public const string NOTIFICATION_ID = "NotificationId";

        private const string CONTEXT = "context";
        private const string LEFT_BRACE = "{";
        private const string RIGHT_BRACE = "}";
        /// <summary>
        /// Keys and values are escaped before insertion.
        /// </summary>
        private const string INFO_ENTRY_FORMAT = "\"{0}\": \"{1}\"";
        /// <summary>
        /// Each field format except the last ends with a comma, so the concatenation order in
        /// ToJSON must keep METADATA_FIELD_FORMAT last.
        /// </summary>
        private const string ID_FIELD_FORMAT = "\"id\":\"{0}\",";
        private const string TITLE_FIELD_FORMAT = "\"title\":\"{0}\",";
        private const string CONTENT_FIELD_FORMAT = "\"content\":\"{0}\",";
        private const string IMAGE_FIELD_FORMAT = "\"image\":\"{0}\",";
        private const string IMAGE2_FIELD_FORMAT = "\"image2\":\"{0}\",";
        private const string LOCAL_TIME_FIELD_FORMAT = "\"activation_local\":\"{0}\",";
        /// <summary>
        /// The info entries are nested inside a quoted string value with their inner quotes
        /// escaped.
        /// </summary>
        private const string METADATA_FIELD_FORMAT = "\"info\":\"{0}\"";

        private string m_id;
        private string m_title;
        private string m_content;
        private string m_imageFile;
        private string m_imageFile2;
        /// <summary>
        /// Never null after construction. The property setter can still replace it with null, and
        /// ToJSON would then throw.
        /// </summary>
        private IDictionary<string, string> m_metaData;
        private DateTime m_activationTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        public SLocalNotification(string _id, string _content, DateTime _activationTime)
            : this(_id, string.Empty, _content, _activationTime, new Dictionary<string, string>(), string.Empty, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        /// <param name="_metaData">Meta data.</param>
        public SLocalNotification(string _id, string _content, DateTime _activationTime, IDictionary<string, string> _metaData) 
            : this(_id, string.Empty, _content, _activationTime, _metaData, string.Empty, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_title">Title.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        /// <param name="_imageFile">Image file name, optional.</param>
        /// <param name="_imageFile2">Image file2 name, optional.</param>
        public SLocalNotification(string _id, string _title, string _content, DateTime _activationTime, string _imageFile, string _imageFile2) 
            : this(_id, _title, _content, _activationTime, new Dictionary<string, string>(), _imageFile, _imageFile2) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_title">Title.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        public SLocalNotification(string _id, string _title, string _content, DateTime _activationTime) 
            : this(_id, _title, _content, _activationTime, new Dictionary<string, string>(), string.Empty, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_title">Title.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        /// <param name="_metaData">Meta data.</param>
        public SLocalNotification(string _id, string _title, string _content, DateTime _activationTime, IDictionary<string, string> _metaData) 
            : this(_id, _title, _content, _activationTime, _metaData, string.Empty, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        /// <param name="_imageFile">Image file name, optional.</param>
        /// <param name="_imageFile2">Image file2 name, optional.</param>
        public SLocalNotification(string _id, string _content, DateTime _activationTime, string _imageFile, string _imageFile2 = null) 
            : this(_id, string.Empty, _content, _activationTime, new Dictionary<string, string>(), _imageFile, _imageFile2) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValleRia.LocalNotifications.SLocalNotification"/> class.
        /// </summary>
        /// <param name="_id">Identifier.</param>
        /// <param name="_title">Title.</param>
        /// <param name="_content">Content.</param>
        /// <param name="_activationTime">Activation time in local time.</param>
        /// <param name="_metaData">Meta data, also used for grouping notifications.</param>
        /// <param name="_imageFile">Image file name, optional.</param>
        /// <param name="_imageFile2">Image file2 name, optional.</param>
        public SLocalNotification(string _id, string _title, string _content, DateTime _activationTime, IDictionary<string, string> _metaData, string _imageFile, string _imageFile2 = null) {
            m_id = _id;
            m_title = _title;
            m_content = _content;
            m_activationTime = _activationTime;

            // The caller's dictionary is copied, so the "context" entry below stays with this
            // notification.
            m_metaData = _metaData != null ? new Dictionary<string, string>(_metaData) : null;
            if (m_metaData == null) {
                m_metaData = new Dictionary<string, string>();
            }
            // The name of this field is special and meant for custom usage in games. As such it is always there. 
            // FYI "id" is also a required field by local notifications, but we don't want to override it.
            // Actually, it is possible to override this field if you provide it yourself.
            if (!m_metaData.ContainsKey(CONTEXT)) {
                m_metaData[CONTEXT] = _id;
            }

			m_imageFile = _imageFile;
			m_imageFile2 = _imageFile2;
        }

		/// <summary>
		/// id
		/// </summary>
		/// <value>The identifier.</value>
		public string Id {
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// The title of the dialog
		/// </summary>
		/// <value>The title.</value>
		public string Title {
			get { return m_title; }
			set { m_title = value; }
		}

		/// <summary>
		/// content
		/// </summary>
		/// <value>The content.</value>
		public string Content {
			get { return m_content; }
			set { m_content = value; }
		}

		/// <summary>
		/// Raw image file of the first image. Optional.
		/// </summary>
		/// <value>The the first image.</value>
		public string ImageFile {
			get { return m_imageFile; }
			set { m_imageFile = value; }
		}

		/// <summary>
		/// Raw image file of the second image. Optional.
		/// </summary>
		/// <value>The the second image.</value>
		public string ImageFile2 {
			get { return m_imageFile2; }
			set { m_imageFile2 = value; }
		}

		/// <summary>
		/// Any metadata you want, used to match events against the notifications received. The context metadata is always added by default.
		/// </summary>
		/// <value>The meta data.</value>
		public IDictionary<string, string> MetaData {
			get { return m_metaData; }
			// Assigning here skips the constructor's context default, so a replaced dictionary may
			// lack "context".
			set { m_metaData = value; }
		}

		/// <summary>
		/// needs to be converted to java.util.Date
		/// </summary>
		/// <value>The activation time.</value>
		public DateTime ActivationTime {
			get { return m_activationTime; }
			set { m_activationTime = value; }
		}

		/// <summary>
		/// Returns a string representation of the notification in JSON format.
		/// </summary>
		/// <returns>A string in JSON format containing all the data for this notification.</returns>
		public string ToJSON() {
			
            List<string> infoEntries = new List<string>();
			// The order of the entries follows the dictionary's enumeration order.
			foreach(KeyValuePair<string, string> entry in MetaData){
				infoEntries.Add(String.Format(INFO_ENTRY_FORMAT, EscapeJson(entry.Key), EscapeJson(entry.Value)));
			}

			string info = string.Join(",", infoEntries.ToArray());
			
			// An Unspecified Kind is taken as local time, as ToLocalTime would treat it as UTC.
			DateTime activation = ActivationTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(ActivationTime, DateTimeKind.Local) : ActivationTime;
			return LEFT_BRACE + String.Format(ID_FIELD_FORMAT, Id) + String.Format(TITLE_FIELD_FORMAT, EscapeJson(Title)) + String.Format(CONTENT_FIELD_FORMAT, EscapeJson(Content)) + String.Format(IMAGE_FIELD_FORMAT, ImageFile) + String.Format(IMAGE2_FIELD_FORMAT, ImageFile2) + String.Format(LOCAL_TIME_FIELD_FORMAT, DateUtils.GetUNIXTimestamp(activation.ToLocalTime())) + String.Format(METADATA_FIELD_FORMAT, EscapeJson(info)) + RIGHT_BRACE;
		}

		private static string EscapeJson(string _value) {
			if (_value == null) {
				return string.Empty;
			}
			return _value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		public override string ToString() {
			return string.Format("[SLocalNotification: Id={0}, Title={1}, Content={2}, ImageFile={3}, ImageFile2={4}, MetaData={5}, ActivationTime={6}]", Id, Title, Content, ImageFile, ImageFile2, MetaData, ActivationTime);
		}



       
    }
}
