/*
 * Key names that the JSON context parsers look up in a resource's context object, grouped by the
 * context trait that reads them.
 */
namespace Brimenex.Content.Core.Parser
{
	public class ContextInfoConsts
	{
		// ---- JSON node names ----

		public const string kContextNode_cost = "cost";
		public const string kContextNode_worth = "worth";
		public const string kContextNode_requirements = "requirements";

		/// <summary>
		/// Read by the IAP parser as the product id string.
		/// </summary>
		public const string kContextNodeIAP_iapID = "iap_id";

		public const string kContextNodeExpAccess_features = "features";
		public const string kContextNodeExpAccess_duration = "duration";
		/// <summary>
		/// Read together with expiration-date as Unix timestamps by the expiring-access parser.
		/// </summary>
		public const string kContextNodeExpAccess_startDate = "start-date";
		public const string kContextNodeExpAccess_expDate = "expiration-date";

		public const string kContextNodeDownloadable_media = "media";
		public const string kContextNodeDownloadable_media_url = "url";
		public const string kContextNodeDownloadable_media_checksum = "md5sum";
		public const string kContextNodeDownloadable_media_size = "size";

		public ContextInfoConsts()
		{
		}
	}
}
