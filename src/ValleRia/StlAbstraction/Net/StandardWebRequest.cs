using System;
using System.IO;

using ValleRia.Logging;

using Web = System.Net;
using Cache = System.Net.Cache;

namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// An abstraction of the industry standard System.Net.WebRequest object.
  /// </summary>
  public class StandardWebRequest : IWebRequest
  {
    #region Fields

    /// <summary>
    /// Holds the original web request data.
    /// </summary>
    protected Web.WebRequest m_Request;

    /// <summary>
    /// Holds the request headers.
    /// </summary>
    protected NameValueCollection m_Headers = null;

    /// <summary>
    /// Holds the URI used to create this request.
    /// </summary>
    protected Uri m_Uri = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Initialize this abstracted web request.
    /// </summary>
    /// <param name="_uriString">
    /// _uriString - The URI that this requests is being sent to.
    /// </param>
    public StandardWebRequest(string _uriString)
    {
      //Create a headers object.
      m_Headers = new NameValueCollection();

      //Create the URI object.
      m_Uri = new Uri(_uriString);

      //Create the request object.
      m_Request = Web.WebRequest.Create(m_Uri);
    }

    #endregion

    #region Functions

    /// <summary>
    /// Returns a Stream for writing data to the Uniform Resource Identifier (URI).
    /// </summary>
    /// <returns>
    /// A Stream reference to use to write data.
    /// </returns>
    public virtual Stream GetRequestStream()
    {
      //First apply the header...
      ApplyHeaders();

      // Unlike GetResponse, ApplyHeaders runs outside this try, so anything it lets through is not
      // converted to WebException.
      try
      {
        //Get the request stream...
        return m_Request.GetRequestStream();
      }
      //Catch WebExceptions.
      catch (Web.WebException ex)
      {
        // Converts to this library's WebException, carrying over the message, the mapped status
        // and any response. The System.Net exception itself is not kept as InnerException.
        throw new WebException(ex);
      }
      //Catch all except.
      catch (Exception ex)
      {
        // Any other exception is rethrown unchanged, with its original stack trace.
        throw;
      }
    }

    /// <summary>
    /// Returns a response from an Internet resource.
    /// </summary>
    /// <returns>
    /// The Internet response.
    /// </returns>
    public virtual IWebResponse GetResponse()
    {
      // Headers are applied again on every call, so a header collection changed since the last
      // call is picked up here.
      try
      {
        //First apply the header...
        ApplyHeaders();

        //Get the response...
        return new StandardWebResponse(m_Request.GetResponse());
      }
      //Catch WebExceptions.
      catch (Web.WebException ex)
      {
        throw new WebException(ex);
      }
      //Catch all except.
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Begins an asynchronous request for an Internet resource.
    /// </summary>
    /// <param name="_callback">
    /// _callback - The AsyncCallback delegate.
    /// </param>
    /// <param name="_state">
    /// _state - The state. 
    /// </param>
    /// <returns>
    /// An IAsyncResult that references the asynchronous request for a response.
    /// </returns>
    public virtual IAsyncResult BeginGetResponse(AsyncCallback _callback, object _state)
    {      
      //First apply the header...
      ApplyHeaders();

      //Then fire off the request.
      return m_Request.BeginGetResponse(_callback, _state);
    }

    /// <summary>
    /// Ends an asynchronous request for an Internet resource.
    /// </summary>
    /// <param name="_asyncResult">
    /// _asyncResult - An IAsyncResult referencing a pending asynchronous request.
    /// </param>
    /// <returns>
    /// An IWebResponse, which contains the response to an Internet request.
    /// </returns>
    public virtual IWebResponse EndGetResponse(IAsyncResult _asyncResult)
    {
      // Unlike GetResponse, this call does not wrap errors: a failure reaches the caller as
      // System.Net.WebException.
      return new StandardWebResponse(m_Request.EndGetResponse(_asyncResult));
    }

    #endregion

    #region Properties

    /// <summary>
    /// Read / Write - (Get) returns a NameValueCollection containing the header name/value pairs
    /// associated with this request, (Set) attaches a NameValueCollection to the request.
    /// </summary>
    public virtual NameValueCollection Headers
    {
      get { return m_Headers; }
      // Replacing the collection drops headers added to the previous one. Only the collection
      // present when a request method runs gets applied.
      set { m_Headers = value; }
    }

    /// <summary>
    /// Read / Write - The request method.
    /// </summary>
    public virtual string Method
    {
      get { return m_Request.Method; }
      // Passed straight to the inner request. HTTP requests default to GET.
      set { m_Request.Method = value; }
    }

    /// <summary>
    /// Read only - Returns the Uniform Resource Identifier (URI) of the request.
    /// </summary>
    public virtual Uri RequestUri
    {
      // Fixed at construction with no setter, because the inner request was created from this Uri.
      get { return m_Uri; }
    }

    /// <summary>
    /// Read / Write - Gets or sets the Content-length HTTP header.
    /// </summary>
    public virtual long ContentLength
    {
      get { return m_Request.ContentLength; }
      // Set this before GetRequestStream when sending a body. Content-Length is restricted, so it
      // must be set here and not through Headers.
      set { m_Request.ContentLength = value; }
    }

    /// <summary>
    /// Read / Write - Gets or sets the content type of the request.
    /// </summary>
    public virtual string ContentType
    {
      get { return m_Request.ContentType; }
      // Content-Type must be set through this property. It is a restricted header, so putting it
      // in Headers would only produce a debug log line in ApplyHeaders.
      set { m_Request.ContentType = value; }
    }

    /// <summary>
    /// Read / Write - Gets or sets the time-out value in milliseconds for the GetResponse and
    /// GetRequestStream methods.
    /// </summary>
    public virtual int Timeout
    {
      get { return m_Request.Timeout; }
      // The value is in milliseconds and only covers GetResponse and GetRequestStream.
      // BeginGetResponse ignores it.
      set { m_Request.Timeout = value; }
    }

    /// <summary>
    /// Gets a cache policy, which is a RequestCachePolicyobject that defines how requests for this
    /// HttpWebRequest interact with caches.
    /// </summary>
    public virtual System.Net.Cache.RequestCachePolicy CachePolicy
    {
      get { return m_Request.CachePolicy; }
      set { m_Request.CachePolicy = value; }
    }

    #endregion

    #region Non-public functions

    /// <summary>
    /// Applies the contents of the headers dictionary, ensuring that we capture any exceptions
    /// thrown when applying restricted headers and that we don't apply duplicated headers.
    /// </summary>
    protected void ApplyHeaders()
    {
      //Iterate through each header...
      foreach (string header in m_Headers.AllKeys)
      {
        // Each header gets its own try, so one rejected header does not stop the rest. The indexer
        // replaces any value already on the request and sends multiple values as one comma-joined
        // string.
        try
        {
          //Because we don't know whether we're going to get duplicates of these headers, we need
          //to attempt to apply it. If it fails, we'll get an exception, but that's largely fine.
          m_Request.Headers[header] = m_Headers[header];
        }
        catch (ArgumentException ex)
        {
          //Log the exception and continue on. The only time we should get this exception is if
          //we're trying to apply a header that's being restricted by the delegate.
          Logger.Debug("Cannot apply HTTP header '" + header + "' to " + m_Uri.ToString() + " as it is probably restricted. This is probably nothing to worry about. Error: " + ex.Message);
        }
      }
    }

    #endregion
  }
}
