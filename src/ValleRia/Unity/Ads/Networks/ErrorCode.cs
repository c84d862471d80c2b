/*
 * Error codes for ad network results, numbered 0 to 14, covering missing ads and network,
 * configuration, server, creative, file and validation failures, plus Success and Cancelled.
 */
namespace ValleRia.Unity.Ads.Networks
{
    public enum ErrorCode
    {
        Unknown = 0,
        NoAdAvailable = 1,
        NetworkConnectionFailure = 2,
        ClientConfiguration = 3,
        ServerSideError = 4,
        InvalidServerResponse = 5,
        Other = 6,
        RefreshNotAllowed = 7,
        CreativeError = 8,
        MraidOperationFailure = 9,
        Success = 10,
        Cancelled = 11,
        FileOperationFailure = 12,
        ParseToBOMFailure = 13,
        ValidationFailure = 14,
    }
}
