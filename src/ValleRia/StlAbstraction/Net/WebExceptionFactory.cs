using ValleRia.Logging;

namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// A factory to create WebExceptions.
  /// </summary>
  public class WebExceptionFactory : IWebExceptionFactory
  {
    #region Constructors
    /// <summary>
    /// Default constructor.
    /// </summary>
    public WebExceptionFactory()
    {
    }
    #endregion

    #region IWebExceptionFactory Implementation

    /// <summary>
    /// Create a WebException describing the given HTTP response.
    /// </summary>
    /// <param name="_res">
    /// _res - The response received.
    /// </param>
    public WebException Create(System.Net.WebResponse _res)
    {
      // The cast throws InvalidCastException for non-HTTP responses, so this factory only serves
      // HTTP.
      System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)_res;
      int sc = (int)res.StatusCode;
      // Any status outside 200–299, such as 304 or 404, counts as a protocol error. A 2xx response
      // passed in gives UnknownError. Response is never set.
      if (sc < 200 || sc >= 300)
      {
        return new WebException("ProtocolError", WebExceptionStatus.ProtocolError);
      }
      else
      {
        return new WebException("UnknownError", WebExceptionStatus.UnknownError);
      }
    }
    #endregion
  }
}
