namespace ValleRia.DeviceInfo
{
  /// <summary>
  /// IDeviceIDProvider implementation for use in Unity projects.
  /// </summary>
  public class UnityDeviceIDProvider : IDeviceIDProvider
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public UnityDeviceIDProvider()
    {
    }

    /// <summary>
    /// Get the device ID.
    /// </summary>
    public string DeviceId
    {
      get
      {
        // Always throws, so callers must handle NotSupportedException or use another
        // IDeviceIDProvider.
        throw new System.NotSupportedException("In order to use the default device ID on Android device builds, you need to use the SYSTEM_DEVICE_ID directive");
      }
    }
  }
}
