/*
 * String keys for metadata entries covering visibility, hiding on install, title, description,
 * minimum and maximum app version, and custom data.
 */
namespace Brimenex.Content.Core
{
	public static class MetaConsts
	{
		public const string kMetaIDVisible = "visible";
		public const string kMetaIDHideOnInstall = "hide_on_install";
		public const string kMetaIDTitle = "title";
		public const string kMetaIDDescription = "description";
		public const string kMetaIDMinAppVersion = "min_app_version";
		public const string kMetaIDMaxAppVersion = "max_app_version";
		public const string kMetaIDCustom = "custom";
	}
}
