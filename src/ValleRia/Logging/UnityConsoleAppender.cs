using UnityEngine;

namespace ValleRia.Logging
{
    /// <summary>
    /// Sends already formatted messages to the Unity console, using LogError for Error and higher,
    /// LogWarning for Notice and Warning, and Debug.Log for Debug, Info and any other value, so no
    /// level is rejected.
    /// </summary>
    public class UnityConsoleAppender : IAppender
    {

        public UnityConsoleAppender ()
        {
        }

        public void Append (string _message, LogLevel _level)
        {
            switch (_level)
            {
                case LogLevel.Error:
                case LogLevel.Critical:
                case LogLevel.Alert:
                case LogLevel.Emergency:
                    Debug.LogError (_message);
                break;

                case LogLevel.Notice:
                case LogLevel.Warning:
                    Debug.LogWarning (_message);
                break;

                default:
                    Debug.Log (_message);
                break;
            }
        }
    }
}
