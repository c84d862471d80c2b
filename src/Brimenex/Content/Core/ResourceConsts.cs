/*
 * Reserved resource names wrapped in double underscores, for user data and expiring access.
 */
namespace Brimenex.Content.Core
{
	public static class ResourceConsts
	{
		public const string kResourceUserData = "__UserData__";
		public const string kResourceExpiringAccess = "__ExpiringAccess__";
	}
}
