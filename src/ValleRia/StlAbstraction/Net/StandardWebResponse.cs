using System;
using System.IO;

using ValleRia.Logging;

using Web = System.Net;

namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// An abstraction of the industry standard System.Net.WebResponse object.
  /// </summary>
  public class StandardWebResponse : IWebResponse, IDisposable
  {
    #region Fields

    /// <summary>
    /// Holds the original web response data.
    /// </summary>
    protected Web.WebResponse m_Response;

    /// <summary>
    /// Holds the response headers.
    /// </summary>
    protected NameValueCollection m_Headers = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Initialize this abstracted web response.
    /// </summary>
    /// <param name="_response">
    /// _response - The source object.
    /// </param>
    public StandardWebResponse(Web.WebResponse _response)
    {
      //Create the headers.
      m_Headers = new NameValueCollection();

      //Loop through the headers in the response.
      for (int i = 0; i < _response.Headers.AllKeys.Length; i++)
      {
        //Get the key.
        string key = _response.Headers.AllKeys[i];
        
        //Get the value.
        string value = _response.Headers[key];
        
        //And add it to the new header.
        m_Headers.Add(key, value);
      }

      //Save the response.
      m_Response = _response;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Read only - Returns the headers associated with this WebResponse.
    /// </summary>
    public virtual NameValueCollection Headers
    {
      // A snapshot taken in the constructor. Each key holds the single comma-joined value that
      // System.Net reports, so repeated headers are not split apart again.
      get { return m_Headers; }
    }

    /// <summary>
    /// Returns the data stream from the Internet resource.
    /// </summary>
    /// <returns>
    /// Returns a stream for reading data from the Internet resource.
    /// </returns>
    public virtual Stream GetResponseStream()
    {
      // The stream belongs to the inner response. Dispose closes the response, and the stream with
      // it.
      return m_Response.GetResponseStream();
    }

    /// <summary>
    /// Returns the length of the content returned by a request.
    /// </summary>
    public virtual long ContentLength
    {
      // Is -1 when the server sent no Content-Length.
      get { return m_Response.ContentLength; }
    }

    /// <summary>
    /// Gets the content type of the response.
    /// </summary>
    public virtual string ContentType
    {
      get { return m_Response.ContentType; }
    }
    #endregion

    /// <summary>
    /// Requires the inner response to be an HttpWebResponse. For any other response type the
    /// as-cast yields null and this getter throws NullReferenceException.
    /// </summary>
    public System.Net.HttpStatusCode StatusCode
    {
      get
      {
        return (m_Response as System.Net.HttpWebResponse).StatusCode;
      }
    }


    #region IDisposable implementation

    /// <summary>
    /// Disposes of the GC and Win32 resources used by this instance.
    /// </summary>
    public void Dispose()
    {
      // Follows the standard dispose pattern: subclasses override Dispose(bool) and call the base.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes of the GC and Win32 resources used by this instance.
    /// </summary>
    /// <param name="_disposing">
    /// _disposing - If true, clean up managed resources.
    /// </param>
    protected virtual void Dispose(bool _disposing)
    {
      if (_disposing)
      {
        // Closing returns the connection to the pool. Until then, later requests to the same host
        // may wait for a free connection.
        m_Response.Close();
      }
    }

    #endregion IDisposable implementation
  }
}
