using Brimenex.Core;
using ValleRia.Application;
using ValleRia.Social;

namespace ZENLALIA
{
	/// <summary>
	/// The player's profile (name, picture source) taken from the sign-in services' user data,
	/// in the order of ZENLALIAAuthHelper's priority.
	/// </summary>
	public static class ZENLALIAProfileHelper
	{
		/// <summary>
		/// The user of the first auth method that is active now, or null.
		/// </summary>
		public static LocalUser CurrentUserInfo
		{
			get
			{
				foreach (string method in ZENLALIAAuthHelper.GetAuthMethodsByPriority())
				{
					LocalUser user = Repo.GetItem(method);
					if (user != null && Luminus.Instance.IsAuthMethodActive(method))
					{
						return user;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The current user, or else the user of any auth method used before in this run, or null.
		/// </summary>
		public static LocalUser CurrentUserInfoOrLastUsed
		{
			get
			{
				LocalUser current = CurrentUserInfo;
				if (current != null)
				{
					return current;
				}
				foreach (string method in ZENLALIAAuthHelper.GetAuthMethodsByPriority())
				{
					LocalUser user = Repo.GetItem(method);
					if (user != null)
					{
						return user;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The user shown when nobody has signed in.
		/// </summary>
		public static LocalUser Guest
		{
			get
			{
				LocalUser guest = new LocalUser();
				guest.FirstName = TextManager.Translate("guest");
				return guest;
			}
		}

		private static LocalUserRepo Repo
		{
			get { return ServicesByType.GetService<LocalUserRepo>(); }
		}
	}
}
