/*
 * Handles an IPolicyRelatedRequest and reports the outcome as a bool.
 */
namespace ZENLALIA
{
    public interface IPolicyRelatedRequestHandler
    {
        bool HandleRequest(IPolicyRelatedRequest _request);
    }
}
