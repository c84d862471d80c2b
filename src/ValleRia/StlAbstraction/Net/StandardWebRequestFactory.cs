namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// An abstraction of the standard System.Net.WebRequest type, used by the AbstractFactory pattern
  /// to create abstracted web request instances.
  /// </summary>
  public class StandardWebRequestFactory : IWebRequestFactory
  {
    /// <summary>
    /// Create a StandardWebRequestFactory.
    /// </summary>
    public StandardWebRequestFactory()
    {
    }

    /// <summary>
    /// Create a standard web request for the given URI.
    /// </summary>
    /// <param name="_uri">
    /// _uri - The location to send the request to.
    /// </param>
    public IWebRequest Create(string _uri)
    {
      // Builds an independent request per call. A malformed URI string throws here, from the Uri
      // constructor, before any network activity.
      return new StandardWebRequest(_uri);
    }
  }
}
