using System;

using Web = System.Net;

namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// An exception that occurs when using the WebRequest abstraction.
  /// </summary>
  public class WebException : Exception
  {
    #region Fields

    /// <summary>
    /// The response, if a response was received.
    /// </summary>
    protected Web.WebResponse m_Response = null;

    /// <summary>
    /// Holds the error status.
    /// </summary>
    protected WebExceptionStatus m_Status;

    #endregion

    #region Constructors

    /// <summary>
    /// The parameterless form leaves Status at the enum's default value and Response null.
    /// </summary>
    public WebException()
    {
    }

    /// <summary>
    /// Initialize this dude using a message string.
    /// </summary>
    /// <param name="_message">
    /// _message - The message associated with this exception.
    /// </param>
    public WebException(string _message) : base(_message)
    {
    }

    /// <summary>
    /// Initialize this dude using a message string and an inner exception.
    /// </summary>
    /// <param name="_message">
    /// _message - The message associated with this exception.
    /// </param>
    /// <param name="_inner">
    /// _inner - The exception that was caught.
    /// </param>
    public WebException(string _message, Exception _inner) : base(_message, _inner)
    {
    }

    /// <summary>
    /// Initialize this dude with extended information. Useful for IWebExceptionFactory
    /// implementations to call eventually.
    /// </summary>
    /// <param name="_message">
    /// _message - The message associated with this exception.
    /// </param>
    /// <param name="_status">
    /// _status - The status associated with this exception.
    /// </param>
    public WebException(string _message, WebExceptionStatus _status) : base(_message)
    {
      // Response stays null here. Only the four-argument constructor and the System.Net one set
      // it.
      m_Status = _status;
    }

    /// <summary>
    /// Initialize this dude with extended information. Useful for IWebExceptionFactory
    /// implementations to call eventually.
    /// </summary>
    /// <param name="_message">
    /// _message - The message associated with this exception.
    /// </param>
    /// <param name="_inner">
    /// _inner - The exception that was caught.
    /// </param>
    /// <param name="_status">
    /// _status - The status associated with this exception.
    /// </param>
    /// <param name="_response">
    /// _response - The response, if a response was received.
    /// </param>
    public WebException(string _message, Exception _inner, WebExceptionStatus _status, Web.WebResponse _response)
    : base(_message, _inner)
    {
      m_Status = _status;
      // May be null when the failure happened before any response arrived.
      m_Response = _response;
    }

    /// <summary>
    /// Initialize this dude using a System.Net webException.
    /// </summary>
    /// <param name="_webException">
    /// _webException - The System.Net type exception.
    /// </param>
    public WebException(Web.WebException _webException) : base(_webException.Message)
    {
      // Keeps the System.Net response, so callers can still read what the server sent on a failed
      // request. It is null when nothing was received.
      m_Response = _webException.Response;
      // Maps the System.Net status into this library's own enum, so callers of the abstraction
      // never need System.Net.WebExceptionStatus.
      m_Status = WebExceptionStatusFactory.Create(_webException.Status);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Read-only, the status of this exception.
    /// </summary>
    public WebExceptionStatus Status
    {
      // Holds the enum's default value when the exception was built without a status.
      get
      {
        return m_Status;
      }
    }

    /// <summary>
    /// Read-only, the response, if a response was received.
    /// </summary>
    public Web.WebResponse Response
    {
      get
      {
        return m_Response;
      }
    }

    #endregion
  }

}
