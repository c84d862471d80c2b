namespace ValleRia.Social
{
	/// <summary>
	/// String names of Facebook Graph fields and login permissions.
	/// </summary>
	public static class FBConsts
	{
		/// <summary>
		/// Field names that can be requested for a user.
		/// </summary>
		public static class Params
		{
			// FACEBOOK PARAMS
			public const string USER_ID = "id"; // User ID - available WITHOUT request of special permission
			public const string ABOUT = "about"; // Brief Bio
			public const string AGE_RANGE = "age_range"; // Age range
			public const string BIO = "bio"; // Detailed bio
			public const string BIRTHDAY = "birthday"; // Birthday
			public const string CURRENCY = "currency"; // Currency
			public const string DEVICES = "devices"; // Devices
			public const string EDUCATION = "education"; // Education
			/// <summary>
			/// Same string as Permissions.EMAIL; the field and the permission share the name.
			/// </summary>
			public const string EMAIL = "email"; // Email
			public const string FIRST_NAME = "first_name"; // First name
			public const string GENDER = "gender"; // Gender
			public const string HOMETOWN = "hometown"; // Hometown
			public const string LANGUAGES = "languages"; // Languages
			public const string LAST_NAME = "last_name"; // Last name
			public const string LINK = "link"; // Facebook profile page URL
			public const string LOCATION = "location"; // Location
			public const string MIDDLE_NAME = "middle_name"; // Middle name
			/// <summary>
			/// The full name field is called "name".
			/// </summary>
			public const string FULL_NAME = "name"; // Full name
			public const string NAME_FORMAT = "name_format"; // Name format
			public const string WEBSITE = "website"; // Website URL
			public const string COVER = "cover"; // Get all covers
			public const string PICTURE = "picture"; // Get all profiles
			public const string FRIENDS = "friends"; // To know which of your friends have already run your app via this API		
		}

		/// <summary>
		/// Permission names to pass to the login calls.
		/// </summary>
		public static class Permissions
		{
			// FACEBOOK PERMISSIONS
			public const string PUBLIC_PROFILE = "public_profile"; // Grant your app access to a person's public profile.
			public const string USER_FRIENDS = "user_friends"; // Grant your app access to a person's list of friends.
			public const string EMAIL = "email"; // Grant your app access to a person's email address.
			public const string USER_ABOUT_ME = "user_about_me"; // Grant your app access to the biography field on a person's profile.
			public const string USER_BIRTHDAY = "user_birthday"; // Grant your app access to a person's birthday.
			public const string USER_EDUCATION_HISTORY = "user_education_history"; // Grant your app access to a person's educational history.
			public const string USER_EVENTS = "user_events"; // Grant your app access to a list of a person's events.
			public const string USER_GAMES_ACTIVITY = "user_games_activity"; // grant your app access to a person's recently played games.
			public const string USER_GROUPS = "user_groups"; // Grant your app access to a person's joined groups.
			public const string USER_HOMETOWN = "user_hometown"; // Grant your app access to a person's hometown.
			public const string USER_LIKES = "user_likes"; // Grant your app access to a person's Likes
			public const string USER_LOCATION = "user_location"; // Grant your app access to a person's current location.
			public const string USER_PHOTOS = "user_photos"; // Grant your app access to a person's photo albums and videos.
			public const string USER_POSTS = "user_posts"; // Grant your app access to a person's Timeline posts.
			public const string USER_STATUS = "user_status"; // Grant your app access to a person's status messages.
			public const string MANAGE_NOTIFICATIONS = "manage_notifications"; // Allows your app to read notifications and mark them as read.
			public const string PUBLISH_PAGES = "publish_pages"; // Grant your app permission to create, edit and delete Pages managed by a person and to post as any of the person's Pages.
			public const string PUBLISH_ACTIONS = "publish_actions"; // Grant your app permission to publish posts, comments and Likes to Facebook on a person's behalf.
		}
	}
}
