/*
 * Outcome of a social call: no error, failure, or cancelled by the user; NoError is 0 and so the
 * default.
 */
namespace ValleRia.Social
{
	public enum FailureReason
	{
		NoError,
		Failed,
		CancelledByUser
	}
}
