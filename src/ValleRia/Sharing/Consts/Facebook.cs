/*
 * Key strings for Facebook sharing: the service name plus link, picture and description fields;
 * PictureUrl maps to the key "picture".
 */
namespace ValleRia.Sharing.Consts
{
	public static class Facebook
	{
		public const string ServiceName = "facebook";
		public const string LinkName = "link_name";
		public const string LinkCaption = "link_caption";
		public const string PictureUrl = "picture";
		public const string Description = "description";
	}
}
