/*
 * Writes messages straight to the Unity console, prefixing each with its level in brackets. Debug
 * and Info use Debug.Log, Notice and Warning use LogWarning, and Error through Emergency use
 * LogError. The context dictionary is accepted but not used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ValleRia.Logging
{
    public class SimpleUnityLogger : AbstractLogger
    {	
		public override void Log (LogLevel _level, string _message, IDictionary<string, object> _context = null)
		{
            switch (_level)
            {
                case LogLevel.Debug:
                    UnityEngine.Debug.Log("[DEBUG] " + _message);
                    break;
                case LogLevel.Info:
                    UnityEngine.Debug.Log("[INFO] " + _message);
                    break;
                case LogLevel.Notice:
                    UnityEngine.Debug.LogWarning("[NOTICE] " + _message);
                    break;
                case LogLevel.Warning:
                    UnityEngine.Debug.LogWarning("[WARNING] " + _message);
                    break;
                case LogLevel.Error:
                    UnityEngine.Debug.LogError("[ERROR] " + _message);
                    break;
                case LogLevel.Critical:
                    UnityEngine.Debug.LogError("[CRITICAL] " + _message);
                    break;
                case LogLevel.Alert:
                    UnityEngine.Debug.LogError("[ALERT] " + _message);
                    break;
                case LogLevel.Emergency:
                    UnityEngine.Debug.LogError("[EMERGENCY] " + _message);
                    break;
                default:
                    // A LogLevel value outside the eight handled cases throws instead of being
                    // logged.
                    throw new ArgumentOutOfRangeException();
            }
		}
    }
}
