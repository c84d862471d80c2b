/*
 * Key strings for email sharing: the service name plus recipient, subject and body fields.
 */
namespace ValleRia.Sharing.Consts
{
	public static class Email
	{
		public const string ServiceName = "email";
		public const string To = "to";
		public const string Cc = "cc";
		public const string Bcc = "bcc";
		public const string Subject = "subject";
		public const string Body = "body";
	}
}
