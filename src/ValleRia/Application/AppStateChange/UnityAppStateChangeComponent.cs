/*
 * Turns the engine's application callbacks into the helper's lifecycle broadcasts. A pause sends
 * will-enter and then did-enter background, a resume sends the two foreground calls in the same
 * order, and quit sends will-terminate.
 */
using UnityEngine;

namespace ValleRia.Application.AppStateChange
{
  /// <summary>
  /// Reports the engine's pause, resume and quit of the app to its helper.
  /// </summary>
  public class UnityAppStateChangeComponent : MonoBehaviour
  {
    private AbstractAppStateChangeHelper m_handler;

    public void SetHandler(AbstractAppStateChangeHelper _handler)
    {
      m_handler = _handler;
    }

    void OnApplicationPause(bool _paused)
    {
      // Until SetHandler has been called, every callback does nothing.
      if (m_handler == null)
        return;

      if (_paused)
      {
        m_handler.BroadcastAppWillEnterBackground();
        m_handler.BroadcastAppDidEnterBackground();
      }
      else
      {
        m_handler.BroadcastAppWillEnterForeground();
        m_handler.BroadcastAppDidEnterForeground();
      }
    }

    void OnApplicationQuit()
    {
      if (m_handler != null)
        m_handler.BroadcastAppWillTerminate();
    }
  }
}
