namespace ValleRia.StlAbstraction.Net
{
  /// <summary>
  /// Implements the Factory Method pattern for obtaining the most appropriate
  /// instance of IWebRequestFactory.
  /// </summary>
  public class WebRequestFactoryMethod
  {
    /// <summary>
    /// Create a WebRequestFactoryMethod.
    /// </summary>
    public WebRequestFactoryMethod()
    {
    }
    /// <summary>
    /// Gets the most appropriate instance of IWebRequestFactory;
    /// </summary>
    public static IWebRequestFactory Get()
    {
      // This is the one place that chooses the request backend. It returns a new factory on every
      // call instead of a shared one.
      return new StandardWebRequestFactory();
    }
  }
}
