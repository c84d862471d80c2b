using UnityEngine;

namespace ValleRia.Application.AppStateChange
{
  /// <summary>
  /// App State Change Helper for Unity projects.
  /// </summary>
  public class UnityAppStateChangeHelper : AbstractAppStateChangeHelper
  {
    /// <summary>
    /// Name given to the GameObject that hosts the component.
    /// </summary>
    public const string kGameObject = "UnityAppStateChangeHelper";

    #region Fields
    /// <summary>
    /// The singleton instance of this class.
    /// </summary>
    private static UnityAppStateChangeHelper s_instance;
    UnityAppStateChangeComponent m_component;
    #endregion

    #region Constructors
    /// <summary>
    /// Create the helper along with the persistent game object that reports state changes.
    /// </summary>
    private UnityAppStateChangeHelper()
    {
      GameObject gameObject = new GameObject(kGameObject);

      m_component = gameObject.AddComponent<UnityAppStateChangeComponent>();
      // Links the component back to this helper.
      m_component.SetHandler(this);

      // Survives scene loads, so state changes keep arriving for the whole life of the app.
      GameObject.DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region Properties

    public static UnityAppStateChangeHelper Instance
    {
      get
      {
        // Created lazily on first access. Must be called from the Unity main thread, because the
        // constructor creates a GameObject.
        if (s_instance == null)
        {
          s_instance = new UnityAppStateChangeHelper();
        }

        return s_instance;
      }
    }
    #endregion
  }
}
